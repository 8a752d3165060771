/*
 * Keeps the mute and quit buttons hidden until ShowOptions toggles them, and passes Mute to
 * SoundManager.instance.
 */
using UnityEngine;

public class UIOptions : MonoBehaviour 
{
    public RectTransform c_MuteButton;
    public RectTransform c_QuitButton;

    private bool c_IsShowingOptions = false;

	// Use this for initialization
	void Start () 
    {
        c_MuteButton.gameObject.SetActive(false);	
        c_QuitButton.gameObject.SetActive(false);	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ShowOptions()
    {
        // Both buttons take the opposite of the stored flag, which is flipped afterwards so the
        // next call reverses them.
        c_MuteButton.gameObject.SetActive(!c_IsShowingOptions);
        c_QuitButton.gameObject.SetActive(!c_IsShowingOptions);
        c_IsShowingOptions = !c_IsShowingOptions;
    }

    public void Mute()
    {
        SoundManager.instance.Mute();
    }
}
