/// <summary>
/// Holds the static events that game objects use to signal turns, camera switches, card changes and
/// point updates, each with a Trigger method that raises it. Each Trigger method checks for null
/// first, because raising an event with no subscribers would throw a NullReferenceException.
/// ResetGame drops every subscriber at once.
/// </summary>
public static class GameEvents
{
    public delegate void GameEvent();
    /// <summary>
    /// This delegate carries the player and the card rank to the card events.
    /// </summary>
    public delegate void CardEvent(int playerID, int cardRank);

    public static event CardEvent CreatedCard;
    public static event CardEvent CardCreationCancelled;

    public static event CardEvent ReplacingCard;

    public static event GameEvent CameraSwitched;
    public static event GameEvent GameEnded;
    public static event GameEvent RankSpawnerSelected;
    public static event GameEvent SwitchCameras;
    public static event GameEvent SwitchTurns;
    public static event GameEvent UpdateAbilityPoints;
    public static event GameEvent UpdateActionPoints;

    /// <summary>
    /// Clears all listeners to all events.
    /// </summary>
    public static void ResetGame()
    {
        CameraSwitched = null;
        CardCreationCancelled = null;
        CreatedCard = null;
        GameEnded = null;
        RankSpawnerSelected = null;
        ReplacingCard = null;
        SwitchCameras = null;
        SwitchTurns = null;
        UpdateAbilityPoints = null;
        UpdateActionPoints = null;
    }

    public static void TriggerCameraSwitched()
    {
        if (CameraSwitched != null)
        {
            CameraSwitched();
        }
    }

    public static void TriggerCardCreationCancelled(int playerID, int cardRank)
    {
        if (CardCreationCancelled != null)
        {
            CardCreationCancelled(playerID, cardRank);
        }
    }

    public static void TriggerCreatedCard(int playerID, int cardRank)
    {
        if (CreatedCard != null)
        {
            CreatedCard(playerID, cardRank);
        }
    }

    public static void TriggerRankSpawnerSelected()
    {
        if (RankSpawnerSelected != null)
        {
            RankSpawnerSelected();
        }
    }

    public static void TriggerReplacingCard(int playerID, int cardRank)
    {
        if (ReplacingCard != null)
        {
            ReplacingCard(playerID, cardRank);
        }
    }

    public static void TriggerGameEnded()
    {
        if (GameEnded != null)
        {
            GameEnded();
        }
    }

    public static void TriggerSwitchCameras()
    {
        if (SwitchCameras != null)
        {
            SwitchCameras();
        }
    }

    public static void TriggerSwitchTurns()
    {
        if (SwitchTurns != null)
        {
            SwitchTurns();
        }
    }

    public static void TriggerUpdateAbilityPoints()
    {
        if (UpdateAbilityPoints != null)
        {
            UpdateAbilityPoints();
        }
    }

    public static void TriggerUpdateActionPoints()
    {
        if (UpdateActionPoints != null)
        {
            UpdateActionPoints();
        }
    }
}
