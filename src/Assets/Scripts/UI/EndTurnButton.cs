/*
 * Turns one button into a two-step turn control: a click when no side has the turn starts the next
 * side's turn, and a click during a turn ends it. Start turns are placement turns until both sides
 * have finished one; after that they are selection turns with one point each of attack, move and
 * action. Ending a turn hands the next turn to the other side and sets the state to NoTurn. Every
 * accepted click finishes by raising SwitchTurns, after the shared state has been updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTurnButton : Interactable 
{
    public Sprite c_BeginImage;
    public Sprite c_EndImage;
    private bool c_PlayerPlacedUnits = false;
    private bool c_OpponentPlacedUnits = false;
    private int c_NextPlayerIDForTurn;

	// Use this for initialization
	void Start () 
    {
        // Random.Range(0, 2) returns 0 or 1, so 0 lets the player start and 1 lets the opponent
        // start.
        int l_Random = Random.Range(0, 2);
        c_NextPlayerIDForTurn = l_Random < 0.5f ? GameLogic.c_PlayerID : GameLogic.c_OpponentID;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnMouseUpAsButton()
    {
        // Both starting and ending a turn are blocked while any units are left to place.
        if(GameLogic.c_AmountOfUnitsLeftToPlace > 0)
            return;

        if(GameLogic.c_GameState == GameLogic.GameState.NoTurn || GameLogic.c_GameState == GameLogic.GameState.PlacementTurn || 
            GameLogic.c_GameState == GameLogic.GameState.SelectionTurn || GameLogic.c_GameState == GameLogic.GameState.EndTurn)
        {
            Image l_Image = transform.GetComponent<Image>();

            if(GameLogic.c_PlayerIDForTurn == 0)
            {
                l_Image.sprite = c_EndImage;
                GameLogic.c_PlayerIDForTurn = c_NextPlayerIDForTurn;

                if(!c_PlayerPlacedUnits || !c_OpponentPlacedUnits)
                {
                    // With the standard deck this sums to 11.
                    int l_Amount = 0;
                    for(int i = 0; i < GameLogic.c_StandardDeck.Length; ++i)
                        l_Amount += GameLogic.c_StandardDeck[i];

                    GameLogic.c_AmountOfUnitsLeftToPlace = l_Amount;
                    GameLogic.c_GameState = GameLogic.GameState.PlacementTurn;
                    //Make sure the positioning camera is activated!
                    if(!GameLogic.c_PlacingCamera.gameObject.activeSelf) 
                        GameEvents.TriggerSwitchCameras();
                }
                else
                {
                    GameLogic.c_IsPlacementOver = true;
                    GameLogic.c_GameState = GameLogic.GameState.SelectionTurn;
                    GameLogic.c_CurrentAttackPoints = 1;
                    GameLogic.c_CurrentMovePoints = 1;
                    GameLogic.c_CurrentActionPoints = 1;
                      
                    //Make sure the game camera is activated!
                    if(!GameLogic.c_GameCamera.gameObject.activeSelf) 
                        GameEvents.TriggerSwitchCameras();
                }
            }
            else
            {
                l_Image.sprite = c_BeginImage;

                // Ending a placement turn clears the rank selection and records which side has
                // finished placing.
                if(GameLogic.c_GameState == GameLogic.GameState.PlacementTurn)
                {
                    GameLogic.c_CurrentSelectedRankToSpawn = (int)GameLogic.Rank.None;
                    GameEvents.TriggerRankSpawnerSelected();

                    if(GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID)
                        c_PlayerPlacedUnits = true;
                    else
                        c_OpponentPlacedUnits = true;
                }

                // Alternates the turn: after the player's turn the opponent is next, and the other
                // way round.
                c_NextPlayerIDForTurn = GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID ? GameLogic.c_OpponentID : GameLogic.c_PlayerID;
                GameLogic.c_PlayerIDForTurn = 0;
                GameLogic.c_GameState = GameLogic.GameState.NoTurn;
            }

            GameEvents.TriggerSwitchTurns();
        }
    }
}
