/*
 * On Interact, hides the SemaforManager display and raises the Semafor event when the manager is
 * not green, otherwise SemaforOk, tagged with this type's name.
 */
using UnityEngine;

public class Semafor : MonoBehaviour {
	public GameObject greenPanel;
	public GameObject redpanel;
	void Start () {

	}

	public void Interact () {
		SemaforManager.Instance.isActive = false;
		if (!SemaforManager.Instance.isGreen) {
			GameManager.Instance.GetEvent ("Semafor").AddBool (true, GetType ().Name);
		} else {
			GameManager.Instance.GetEvent ("SemaforOk").AddBool (true, GetType ().Name);
		}
	}
}
