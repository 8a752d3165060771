/*
 * Shows the result on the ScreenText children when the game ends, and swaps the canvas's world
 * camera each time the cameras switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour 
{
    void Start()
    {
        GameEvents.CameraSwitched += CamerasSwitched;
        GameEvents.GameEnded += GameEnded;
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    void GameEnded()
    {
        for(int i = 0; i < transform.childCount; ++i)
        {
            if(transform.GetChild(i).name == "ScreenText")
            {
                Text l_Text = transform.GetChild(i).GetComponent<Text>();

                // A winning ID of 0 is a draw; the local player is called the Mage and any other
                // winner the King.
                if(GameLogic.c_WinningPlayerID == 0)
                    l_Text.text = "It's a draw!!";
                else if(GameLogic.c_WinningPlayerID == GameLogic.c_PlayerID)
                    l_Text.text = "The Mage wins!!";
                else
                    l_Text.text = "The King wins!!";
            }
        }
    }

    void CamerasSwitched()
    {
        //Set the worldcamera output to the other camera that has been swapped.
        Canvas l_Canvas = GetComponent<Canvas>();
        // Any camera other than the game camera, including none, leads to the game camera being
        // chosen.
        if(l_Canvas.worldCamera == GameLogic.c_GameCamera.GetComponent<Camera>())
            l_Canvas.worldCamera = GameLogic.c_PlacingCamera.GetComponent<Camera>();
        else
            l_Canvas.worldCamera = GameLogic.c_GameCamera.GetComponent<Camera>();
    }
}
