using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Closed loop through waypointList.items in order, closing from the last item back to items[0].
/// InstanceManager.SetPath fills items with the head's path reversed, so the last item is the
/// head's start point and items[0] the point just behind it. Route distances are therefore
/// measured from the last item on to items[0], items[1], ...: distance 0 is the head, and a
/// growing distance goes back along the track behind it.
/// </summary>
public class WaypointCircuit : MonoBehaviour
{
    private static WaypointCircuit _instance;
    public static WaypointCircuit Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WaypointCircuit>();
            }

            return _instance;
        }
    }

    [System.Serializable]
    public class WaypointList
    {
        public List<Transform> items = new List<Transform>();
    }

    public WaypointList waypointList = new WaypointList();

    // One entry per item plus a closing entry: items[0] again, at the total loop length.
    private Vector3[] positions;
    private float[] distances;

    /// <summary>
    /// Caches each item's position and its distance from items[0] along the loop. The extra last
    /// entry is items[0] again at the total length.
    /// </summary>
    public void CachePositionsAndDistances()
    {
        int count = waypointList.items.Count;
        positions = new Vector3[count + 1];
        distances = new float[count + 1];
        for (int i = 0; i <= count; i++)
        {
            positions[i] = waypointList.items[i % count].position;
            if (i > 0)
            {
                distances[i] = distances[i - 1] + (positions[i] - positions[i - 1]).magnitude;
            }
        }
    }

    /// <summary>
    /// Returns the point this far along the loop from the last item (on to items[0], items[1],
    /// ...), wrapping by the total length and linear between points. Caches first when the cache
    /// does not match the current item count.
    /// </summary>
    public Vector3 GetRoutePosition(float distance)
    {
        if (positions == null || positions.Length != waypointList.items.Count + 1)
        {
            CachePositionsAndDistances();
        }

        int last = positions.Length - 2;
        distance = Mathf.Repeat(distances[last] + distance, distances[last + 1]);

        int i = 0;
        while (distances[i + 1] < distance)
        {
            i++;
        }
        return Vector3.Lerp(positions[i], positions[i + 1], Mathf.InverseLerp(distances[i], distances[i + 1], distance));
    }

    /// <summary>
    /// Re-caches and returns the items in order as a new list. The loop is always closed, so
    /// closed changes nothing.
    /// </summary>
    public List<Transform> GetNewPath(bool closed)
    {
        CachePositionsAndDistances();
        return new List<Transform>(waypointList.items);
    }

    /// <summary>
    /// Returns the index after the item nearest to position (wrapping to 0), so a part standing
    /// there drives on towards the head. Only items from minIndex on are searched
    /// (InstanceManager.FindSoClosePoint): a part behind the head is never nearest to the head's
    /// own first points.
    /// </summary>
    public int GetSoClosePosition(Vector3 position, int minIndex)
    {
        return (InstanceManager.Instance.FindSoClosePoint(minIndex, position) + 1) % waypointList.items.Count;
    }
}
