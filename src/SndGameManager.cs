/*
 * Lazily found singleton holding the game's audio sources; ChangeEngineSound maps one input value
 * to the engine's pitch and volume.
 */
using UnityEngine;

public class SndGameManager : MonoBehaviour {
	private static SndGameManager _instance;

	public AudioSource sndEngine;
	public float minPitch;
	public float maxPitch;

	public AudioSource sndSpeedUp;
	public AudioSource sndSpeedFall;

	public AudioSource sndStation;
	public AudioSource sndBtnClick;

	public AudioSource sndCash;

	public AudioSource sndDoor;

	public AudioSource sndADS;

	public AudioSource sndDoorADS;

	public AudioSource sndGudok;

	public AudioSource sndFall;

	public AudioSource sndMusic;

	public static SndGameManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<SndGameManager> ();
			}
			return _instance;
		}
	}

	void Start () {

	}

	private void Update () {
	}

	public void ChangeEngineSound (float incomeValue) {
		sndEngine.pitch = Mathf.Clamp (minPitch + incomeValue, minPitch, maxPitch);
		// Pitch is minPitch plus the input, kept within the range; volume is the input's square
		// root minus 0.005 divided by it, e.g. 0.25 gives 0.5 - 0.02 = 0.48 and 1 gives 0.995.
		sndEngine.volume = Mathf.Pow (incomeValue, 0.5f) - 0.005f / incomeValue;
	}
}
