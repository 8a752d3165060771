using UnityEngine;

public class EnvironmentButton : MonoBehaviour 
{
    public GameLogic.EnvironmentType c_EnvironmentType;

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
        // The static survives the scene load and is read by BuildUpLogic in the next scene.
        GameLogic.c_EnvironmentType = c_EnvironmentType;

        Application.LoadLevel("GameScene");
    }
}
