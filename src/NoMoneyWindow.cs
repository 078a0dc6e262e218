/*
 * Lazily found singleton for a panel that shows a price. OpenWindow stores the price, sets opened,
 * shows the panel, plays an attached Animation if there is one and fills priceText when it is
 * assigned. CloseWindow, also reached through AfterWatchADS, only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NoMoneyWindow : MonoBehaviour {

	private static NoMoneyWindow _instance;
	public static NoMoneyWindow Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<NoMoneyWindow> ();
			}
			return _instance;
		}
	}
	public bool opened;
	public int priceValue;
	[Header("References")]
	public GameObject panel;
	public Text priceText;

	public void AfterWatchADS () {
		CloseWindow ();
	}

	public void OpenWindow (int price) {
		OpenWindow (null, price);
	}

	public void OpenWindow (UnityAction after, int price) {
		opened = true;

		priceValue = price;
		panel.SetActive (true);
		if (GetComponent<Animation> ()) {
			GetComponent<Animation> ().Play ();
		}

		if (priceText != null)
			priceText.text = price.ToString ();

	}

	public void CloseWindow () {

		panel.SetActive (false);
	}
	void OnEnable () {
	}

	void Update () {

	}
}
