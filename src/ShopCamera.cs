/*
 * Eases the camera toward the pose last given to SetPosition, starting from its own pose. Each
 * frame covers deltaTime times the factor of the remaining gap, e.g. about 8% at 60 fps with
 * translateFactor 5, so it approaches the target without landing exactly on it.
 */
using UnityEngine;

public class ShopCamera : MonoBehaviour {

	private Vector3 newPos;
	private Quaternion newRot;

	public float translateFactor = 5.0f;
	public float rotateFactor = 2.0f;

	void Awake () {
		newPos = transform.position;
		newRot = transform.rotation;
	}

	void Update () {
		transform.position = Vector3.Lerp (transform.position, newPos, Time.deltaTime * translateFactor);
		transform.rotation = Quaternion.Lerp (transform.rotation, newRot, Time.deltaTime * rotateFactor);
	}

	public void SetPosition (Transform pos) {
		newPos = pos.position;
		newRot = pos.rotation;
	}

}
