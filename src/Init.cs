/*
 * Builds the level's scenery step by step behind a loading screen. After an initial pause it
 * copies one direct child of the current prefab per timeDelay of unscaled time under a parent
 * object for that prefab, going prefab by prefab, while the fill image tracks progress. Disabled
 * mesh colliders in the copies are gathered. When every prefab is done, they are handed to the
 * EnableMeshCollider component on this object, InstanceManager.StartOut is called and this
 * component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent (typeof (EnableMeshCollider))]
public class Init : MonoBehaviour {
	public GameObject[] prefabs;
	public Transform[] currentPrefab;
	public List<Transform> currentList;

	int i;
	int j;
	float timer;
	public Text txt;
	public Image fill;
	public GameObject loadingScreen;
	GameObject parent;

	List<MeshCollider> meshCollider;
	EnableMeshCollider enableMesh;

	public float timeDelay = 1;
	Canvas canvas;
	GameObject instLoading;
	// Use this for initialization
	public void Start () {
		Time.timeScale = 1;
		canvas = FindObjectOfType<Canvas> ();
		// The loading screen goes under the first Canvas found; its first filled Image becomes the
		// progress bar and its first Text the label.
		instLoading = Instantiate (loadingScreen, canvas.transform);
		instLoading.transform.localPosition = Vector3.zero;
		foreach (var item in instLoading.GetComponentsInChildren<Image> ()) {
			if (item.type == Image.Type.Filled) {
				fill = item;
				break;
			}
		}
		txt = instLoading.GetComponentInChildren<Text> ();
		enableMesh = GetComponent<EnableMeshCollider> ();
		meshCollider = new List<MeshCollider> ();
		// The first copy waits three delays, e.g. 3 seconds with timeDelay 1; each later copy
		// waits one delay.
		timer = timeDelay * 3;

		parent = new GameObject ();
		if (parent == null)
			parent = new GameObject (prefabs[i].name);
		foreach (Transform item in prefabs[i].transform) {
			currentList.Add (item);
		}
		parent.transform.position = prefabs[i].transform.position;
		parent.transform.rotation = prefabs[i].transform.rotation;
		parent.transform.localScale = prefabs[i].transform.localScale;
		currentPrefab = currentList.ToArray ();
	}

	public void EnableMeshCollider (int i) {
		meshCollider[i].enabled = true;
	}

	// Update is called once per frame
	void Update () {
		timer -= Time.unscaledDeltaTime;
		if (timer < 0) {
			if (i < prefabs.Length) {
				if (j < currentPrefab.Length) {
					// currentList keeps the children of every prefab handled so far, so this check
					// skips entries from earlier prefabs; each skipped entry costs one frame
					// because the timer is not reset for it.
					if (currentPrefab[j].transform.parent == prefabs[i].transform) {
						GameObject inst = Instantiate (currentPrefab[j].gameObject);
						inst.transform.parent = parent.transform;
						inst.transform.localPosition = currentPrefab[j].transform.localPosition;
						inst.transform.localRotation = currentPrefab[j].transform.localRotation;
						inst.transform.localScale = currentPrefab[j].transform.localScale;
						timer = timeDelay;
						foreach (MeshCollider mesh in inst.GetComponentsInChildren<MeshCollider> ()) {
							if (!mesh.enabled) {
								meshCollider.Add (mesh);
							}
						}
					}
					j++;
				} else {
					j = 0;
					i++;
					if (i >= prefabs.Length) {
						instLoading.SetActive (false);
						enableMesh.meshCollider = meshCollider;
						InstanceManager.Instance.StartOut ();
						Destroy (this);
					} else {
						parent = null;
						// A scene object already named like the next prefab is reused as its
						// parent; otherwise one is created with that name.
						parent = GameObject.Find (prefabs[i].name);
						foreach (Transform item in prefabs[i].transform) {
							currentList.Add (item);
						}
						if (parent == null)
							parent = new GameObject (prefabs[i].name);
						parent.transform.position = prefabs[i].transform.position;
						parent.transform.rotation = prefabs[i].transform.rotation;
						parent.transform.localScale = prefabs[i].transform.localScale;
						currentPrefab = currentList.ToArray ();
					}
				}
			} else {
				instLoading.SetActive (false);
				enableMesh.meshCollider = meshCollider;
				InstanceManager.Instance.StartOut ();
				Destroy (this);
			}

		}
		// Progress counts finished prefabs only, e.g. 1 of 4 done gives 0.25 however many children
		// remain.
		fill.fillAmount = (float) i / prefabs.Length;
	}
}
