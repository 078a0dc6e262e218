using UnityEngine;

/// <summary>
/// Waypoint path utilities.
/// </summary>
public static class Helper
{
    /// <summary>
    /// Returns the waypoints in reverse order as a new array.
    /// </summary>
    public static Transform[] SetBackward(Transform[] path)
    {
        Transform[] backward = (Transform[])path.Clone();
        System.Array.Reverse(backward);
        return backward;
    }

    /// <summary>
    /// Turns each waypoint to face the next one, or the one before when !forward. The end with no
    /// such neighbour faces the other end when circle, otherwise copies its neighbour's rotation.
    /// </summary>
    public static void SetLookAt(Transform[] path, bool forward, bool circle)
    {
        int last = path.Length - 1;
        int step = forward ? 1 : -1;
        int end = forward ? last : 0;

        for (int i = 0; i <= last; i++)
        {
            if (i != end)
            {
                Face(path[i], path[i + step]);
            }
        }

        if (circle)
        {
            // last - end is the other end: first when end is last, last when end is first.
            Face(path[end], path[last - end]);
        }
        else
        {
            path[end].rotation = path[end - step].rotation;
        }
    }

    /// <summary>
    /// Returns the same loop as a new array starting at index i.
    /// </summary>
    public static Transform[] SetNewStartPoint(Transform[] path, int i)
    {
        Transform[] result = new Transform[path.Length];
        for (int j = 0; j < path.Length; j++)
        {
            result[j] = path[(i + j) % path.Length];
        }
        return result;
    }

    /// <summary>
    /// Turns from towards target; a zero-length direction leaves it unchanged.
    /// </summary>
    private static void Face(Transform from, Transform target)
    {
        Vector3 direction = target.position - from.position;
        if (direction != Vector3.zero)
        {
            from.rotation = Quaternion.LookRotation(direction);
        }
    }
}
