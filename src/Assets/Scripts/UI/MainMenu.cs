using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void StartGame()
    {
        // These scene names must match the scene names in the build.
        Application.LoadLevel("EnvironMentSelect");
    }

    public void OpenDeckBuilder()
    {
        Application.LoadLevel("DeckBuildOptions");
    }
}
