using UnityEngine;

public class UglySwitchButton : MonoBehaviour {

    public bool c_IsGameScene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Switch()
    {
        if (!c_IsGameScene)
            Application.LoadLevel("GameScene");
        else
        {
            // Static events and GameLogic state outlast scene loads, so both are reset before
            // leaving the game scene.
            GameEvents.ResetGame();
            GameLogic.ResetGame();
            Application.LoadLevel("DeckBuildScene");
        }
    }
}
