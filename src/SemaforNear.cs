/*
 * Alternates a first/second state shared by all SemaforNear objects. The first Interact activates
 * the SemaforManager display and spawns the SemaforNear info. The next one clears the Semafor and
 * SemaforOk events. Each time, isFirst is set the same on every instance.
 */
using UnityEngine;

public class SemaforNear : MonoBehaviour {
	public bool isFirst;
	// Use this for initialization
	void Start () {
		isFirst = true;
	}

	public void Interact () {
		if (isFirst) {
			SemaforNear[] nears = FindObjectsOfType<SemaforNear> ();
			foreach (var item in nears) {
				item.isFirst = false;
			}
			SemaforManager.Instance.isActive = true;
			InfoGroup.Instance.SpawnInfo (GameManager.Instance.GetInfo ("SemaforNear"), "SemaforNear");
		} else {
			SemaforNear[] nears = FindObjectsOfType<SemaforNear> ();
			foreach (var item in nears) {
				item.isFirst = true;
			}
			GameManager.Instance.GetEvent ("Semafor").Clear ();
			GameManager.Instance.GetEvent ("SemaforOk").Clear ();
		}
	}
}
