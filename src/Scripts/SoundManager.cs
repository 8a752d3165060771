/*
 * Plays looping background music from a single SoundManager kept alive across scene loads. The
 * first instance claims the static slot, and later copies destroy themselves before they play
 * anything. Mute toggles the volume between 0 and 0.5 without stopping playback.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource BgmAudio;
	public AudioClip Bgm;
	private bool c_IsMuted = false;

    public static SoundManager instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        PlayBGM(Bgm);
    }

    public void PlayBGM(AudioClip clip)
    {
        BgmAudio.clip = clip;
        BgmAudio.Play();
        // The volume is applied on each play, so a muted state persists across clip changes.
        BgmAudio.volume = (c_IsMuted) ? 0 : 0.5f;
    }

    public void Mute()
    {
        c_IsMuted = !c_IsMuted;
        BgmAudio.volume = (c_IsMuted) ? 0 : 0.5f;
    }

	// Update is called once per frame
	void Update () 
	{
	

	}
}
