/*
 * Acts as a placement button for one card rank, showing how many cards of that rank are left. The
 * count lives only in the child Text and is parsed back whenever it changes. A click stores the
 * rank in GameLogic.c_CurrentSelectedRankToSpawn and raises RankSpawnerSelected so every spawner
 * updates its highlight. The game events then lower the count on creation, raise it on replacement
 * and refill it when a placement turn starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSpawner : Interactable 
{
	/// <summary>
	/// Expected to be 1 to 5, since it indexes c_StandardDeck at c_RankToSpawn - 1.
	/// </summary>
	public int c_RankToSpawn;
	// Use this for initialization
	void Start () 
    {
        Text l_Text = GetComponentInChildren<Text>();
        int l_Number = GameLogic.c_StandardDeck[c_RankToSpawn - 1];
        l_Text.text = l_Number.ToString();

        GameEvents.CardCreationCancelled += CardCreationCancelled;
        GameEvents.CreatedCard += CreatedCard;
        GameEvents.RankSpawnerSelected += RankSpawnerSelected;
        GameEvents.ReplacingCard += ReplacingCard;
        GameEvents.SwitchTurns += SwitchTurns;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnMouseUpAsButton()
    {
        if(GameLogic.c_GameState == GameLogic.GameState.PlacementTurn || GameLogic.c_GameState == GameLogic.GameState.PlacingUnit)
        {
            if(GameLogic.c_PlayerIDForTurn != 0)
            {
                Text l_Text = GetComponentInChildren<Text>();
                int l_Number = int.Parse(l_Text.text);
                
                // Clicking the already selected rank does nothing, and a spawner whose count is 0
                // cannot be selected.
                if(GameLogic.c_CurrentSelectedRankToSpawn != c_RankToSpawn && l_Number > 0)
                {
                    GameLogic.c_CurrentSelectedRankToSpawn = c_RankToSpawn;
                    GameEvents.TriggerRankSpawnerSelected();
                }
            }
        }
    }

    void CardCreationCancelled(int playerID, int rank)
    {
        if(rank == c_RankToSpawn)
        {
            // Full alpha is the unselected look; RankSpawnerSelected uses 0.5 alpha to mark the
            // selected spawner.
            transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            GameLogic.c_CurrentSelectedRankToSpawn = (int)GameLogic.Rank.None;
        }
    }

    void CreatedCard(int playerID, int rank)
    {
        if(rank == c_RankToSpawn)
        {
            Text l_Text     = GetComponentInChildren<Text>();
            int l_Number    = int.Parse(l_Text.text);
            
            l_Number        -= 1;
            // The shared counter must reach 0 before EndTurnButton lets the turn end.
            GameLogic.c_AmountOfUnitsLeftToPlace -= 1;
            l_Text.text     = l_Number.ToString();

            // Once the count is used up, the selection is dropped so that no more cards of this
            // rank are placed.
            if(l_Number <= 0)
            {
                GameLogic.c_CurrentSelectedRankToSpawn = (int)GameLogic.Rank.None;
                transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
    }

    void RankSpawnerSelected()
    {
        if(GameLogic.c_CurrentSelectedRankToSpawn != c_RankToSpawn)
            transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        else
            transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    }

    void ReplacingCard(int playerID, int cardRank)
    {
        // Matches on the current selection, not on the cardRank argument; it returns one card to
        // both this count and the shared counter.
        if(GameLogic.c_CurrentSelectedRankToSpawn == c_RankToSpawn)
        {
            Text l_Text     = GetComponentInChildren<Text>();
            int l_Number    = int.Parse(l_Text.text);
            
            l_Number        += 1;
            GameLogic.c_AmountOfUnitsLeftToPlace += 1;
            l_Text.text     = l_Number.ToString();
        }
    }

    void SwitchTurns()
    {
        if(GameLogic.c_GameState == GameLogic.GameState.PlacementTurn)
        {
            // A non-zero turn ID means a placement turn has just started, so the count is refilled
            // from the standard deck.
            if(GameLogic.c_PlayerIDForTurn != 0)
            {
                Text l_Text = GetComponentInChildren<Text>();
                int l_Number = GameLogic.c_StandardDeck[c_RankToSpawn - 1];
                l_Text.text = l_Number.ToString();
            }
        }
    }
}
