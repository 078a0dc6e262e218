/*
 * Turns on the listed mesh colliders one at a time, one per timeDelay seconds of unscaled time,
 * starting on the first frame after the list is filled, and removes this component once the list
 * is used up.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnableMeshCollider : MonoBehaviour {

	int i;
	float timer;
	public List<MeshCollider> meshCollider;
	public float timeDelay = 1;
	public void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (meshCollider != null && meshCollider.Count > 0) {
			timer -= Time.unscaledDeltaTime;
			if (timer < 0) {
				if (i < meshCollider.Count) {
					meshCollider[i].enabled = true;
					i++;
					timer = timeDelay;
				} else {
					Destroy (this);
				}
			}
		}
	}
}
