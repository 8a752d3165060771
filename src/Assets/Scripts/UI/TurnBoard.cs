/*
 * Each frame, tints the board green for the side whose turn it is, red for the other side, and
 * gray when c_PlayerIDForTurn is 0.
 */
using UnityEngine;

public class TurnBoard : Interactable
{
    public bool c_IsPlayerBoard;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        Color l_NewColor;

        if(GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID)
        {
            if(c_IsPlayerBoard)
                l_NewColor = new Color(0.5f, 1.0f, 0.5f);
            else
                l_NewColor = new Color(1.0f, 0.5f, 0.5f);
        }
        else if(GameLogic.c_PlayerIDForTurn == GameLogic.c_OpponentID)
        {
            if(c_IsPlayerBoard)
                l_NewColor = new Color(1.0f, 0.5f, 0.5f);
            else
                l_NewColor = new Color(0.5f, 1.0f, 0.5f);
        }    
        else
            l_NewColor = new Color(0.25f, 0.25f, 0.25f);
        
        // Unity's Renderer.material gives this renderer its own material instance, so only this
        // board changes color.
        GetComponent<Renderer>().material.color = l_NewColor;
	}
}
