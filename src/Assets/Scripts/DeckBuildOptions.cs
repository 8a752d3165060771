/*
 * Menu handlers: the edit methods set exactly one player's turn flag before loading
 * DeckBuildScene, which CardShop reads for money, purchases and deck.
 */
using UnityEngine;

public class DeckBuildOptions : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public void EditPlayer_1()
    {
        GameLogic.c_DB_PlayerTurn_1 = true;
        GameLogic.c_DB_PlayerTurn_2 = false;
        Application.LoadLevel("DeckBuildScene");
    }
    public void EditPlayer_2()
    {
        GameLogic.c_DB_PlayerTurn_1 = false;
        GameLogic.c_DB_PlayerTurn_2 = true;
        Application.LoadLevel("DeckBuildScene");

    }

    public void OpenMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }
}
