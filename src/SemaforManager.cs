/*
 * Lazily found singleton that alternates isGreen on scaled time, staying green for greenTimer
 * seconds and red for redTimer seconds. Each flip resets the timer and switches the panels of
 * every listed Semafor. It also shows the canvas image only while isActive, with the sprite
 * matching the colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class SemaforManager : MonoBehaviour {
	private static SemaforManager _instance;
	public float greenTimer;
	public float redTimer;
	float timer;
	public bool isGreen;
	public bool isActive;

	public List<Semafor> semaforList;
	public static SemaforManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<SemaforManager> ();
			}
			return _instance;
		}
	}
	// Use this for initialization
	void Start () {
		// Found Semafor objects are appended to whatever the list already holds from the scene.
		semaforList.AddRange (FindObjectsOfType<Semafor> ());
	}

	// Update is called once per frame
	void Update () {
		UpdateState ();
	}

	public void UpdateState () {
		timer += Time.deltaTime;
		CanvasManager.Instance.semaforImage.enabled = isActive;
		if (isActive) {
			CanvasManager.Instance.semaforImage.sprite = isGreen ? CanvasManager.Instance.semaforGreen : CanvasManager.Instance.semaforRed;
		}

		// Panels change only on a flip, e.g. with greenTimer 5 the first frame past 5 seconds
		// turns them red.
		if (isGreen) {
			if (timer > greenTimer) {
				isGreen = false;
				timer = 0;
				foreach (var item in semaforList) {
					item.greenPanel.SetActive (isGreen);
					item.redpanel.SetActive (!isGreen);
				}
			}
		} else {
			if (timer > redTimer) {
				isGreen = true;
				timer = 0;
				foreach (var item in semaforList) {
					item.greenPanel.SetActive (isGreen);
					item.redpanel.SetActive (!isGreen);
				}
			}
		}
	}
}
