/*
 * Central audio player: a lazily found instance plays menu or game music on its own AudioSource,
 * 2D interface sounds on a source added in Awake, and positioned one-shots on a pool built from
 * its children's AudioSources in Start. The positioned pool exists only after Start has run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
    private static AudioManager _instance;
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<AudioManager>();
            }

            return _instance;
        }
    }

    [SerializeField]
    private AudioClip menuMusic;

    [SerializeField]
    private AudioClip gameMusic;

    [SerializeField]
    private AudioClip clickClip;

    [SerializeField]
    private AudioClip applyClip;

    [SerializeField]
    private AudioClip deniedClip;
    
    private AudioSource musicSource;
    private AudioSource source2d;
	private Source[] sources;

	void Awake ()
	{
        AudioManager[] objs = FindObjectsOfType<AudioManager>();
	    // When more than one AudioManager is present, this object destroys itself and returns
	    // before creating any sources.
	    if (objs != null && objs.Length > 1)
	    {
	        DestroyImmediate(gameObject);
            return;
	    }

        musicSource = GetComponent<AudioSource>();

        source2d = gameObject.AddComponent<AudioSource>();
	    source2d.playOnAwake = false;
	    // A spatial blend of 0 makes this source fully 2D, so interface sounds play at the same
	    // level wherever the listener is.
	    source2d.spatialBlend = 0.0f;
	    source2d.maxDistance = 3000.0f;
	    source2d.minDistance = 2000.0f;
	    source2d.rolloffMode = AudioRolloffMode.Linear;
        source2d.volume = 1.0f;
    }

	void Start ()
	{
		// One pool slot per child; a child without an AudioSource leaves that slot's source null.
		sources = new Source[transform.childCount];
		
		for (int i = 0; i < transform.childCount; ++i)
		{
			sources[i] = new Source();
			sources[i].source = transform.GetChild(i).GetComponent<AudioSource>();
			sources[i].sourceTransform = null;
		}
	}

    public void PlayMusic(int state)
    {
        if (musicSource != null)
        {
            // select the sound for current state
            AudioClip targetClip = state == 0 ? menuMusic : gameMusic;

            // Restarts only when stopped or when the clip changes, so repeated calls for the same
            // state keep the track running; state 0 picks menu music, any other value game music.
            if (!musicSource.isPlaying || musicSource.clip != targetClip)
            {
                musicSource.clip = targetClip;
                musicSource.Play();
            }
        }
    }

    public void PlaySound(AudioClip clip, Transform sourceTransform, float volume = 1.0f)
	{
		if (clip != null && sourceTransform != null)
        {
            foreach (var item in sources)
            {
                // Takes the first slot never used or no longer playing and moves it to the
                // caller's position once; if every slot is busy the sound is dropped.
                if (item.sourceTransform == null || item.source.isPlaying == false)
                {
                    item.sourceTransform = sourceTransform;
                    item.source.transform.position = sourceTransform.position;
                    item.source.volume = volume;
                    item.source.PlayOneShot(clip);
                    return;
                }
            }
        }
	}

    public void PlaySound(AudioClip clip, float volume = 1.0f)
    {
        source2d.PlayOneShot(clip, volume);
    }

    public void ClickSound()
    {
        PlaySound(clickClip, 0.5f);
    }

    public void ApplySound()
    {
        PlaySound(applyClip);
    }

    public void DeniedSound()
    {
        PlaySound(deniedClip);
    }

	private class Source
	{
		public AudioSource source;
		public Transform sourceTransform;
	}
}
