/*
 * Turns this object's direct children, in hierarchy order, into a waypoint list on Awake,
 * optionally passing it through Helper.SetBackward and Helper.SetLookAt at start. GetPath returns
 * an array copy, sent through SetBackward when trPos is farther from the first point than from the
 * last, then through SetLookAt.
 */
using System.Collections.Generic;
using UnityEngine;
public class PathParent : MonoBehaviour {
	public List<Transform> path;
	/// <summary>
	/// Зменяет путь на противоположный при инициализации.
	/// </summary>
	public bool isBackGromStart;
	void Awake () {
		SetPath ();
		if (isBackGromStart) {
			Transform[] paths = path.ToArray ();
			paths = Helper.SetBackward (paths);
			path.Clear ();
			path.AddRange (paths);
			Helper.SetLookAt (paths, true, true);
		}
	}

	void SetPath () {
		path = new List<Transform> ();
		foreach (Transform pathT in transform) {
			path.Add (pathT);
		}
	}

	public Transform[] GetPath (Vector3 trPos) {
		Transform[] paths = path.ToArray ();
		Vector3 delta = trPos - paths[0].position;
		// Squared distances give the same comparison without square roots.
		if (delta.sqrMagnitude > (trPos - paths[paths.Length - 1].position).sqrMagnitude) {
			paths = Helper.SetBackward (paths);
		}
		Helper.SetLookAt (paths, true, false);
		return paths;
	}
}
