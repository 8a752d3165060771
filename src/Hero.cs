/*
 * A hero clicked during its owner's turn spends 3 of that side's ability points on its ability.
 * King sets GameLogic.c_CurrentRankBoost to 1, which combat adds to the attacker's rank. Mage adds
 * one move point and one action point. Start makes the player hero the Mage and the opponent hero
 * the King, whatever the inspector says. At each turn switch an active King boost goes back to 0.
 */
using UnityEngine;

public class Hero : Interactable 
{
	public enum GameHero
	{
		King,
		Mage,
	}

	public bool c_IsPlayerHero;
	public bool c_IsUsingAbility;

	public GameHero c_GameHero;

	private int c_PlayerID;

	/* --- Unity Methods --- */
	void Start()
	{
		c_PlayerID = c_IsPlayerHero ? GameLogic.c_PlayerID : GameLogic.c_OpponentID;
		c_GameHero = c_IsPlayerHero ? GameHero.Mage : GameHero.King;

		GameEvents.SwitchTurns += EndTurn;
	}

	void Update() 
	{
		
	}

	void OnMouseUpAsButton()
	{
		if (c_PlayerID == GameLogic.c_PlayerIDForTurn)
			FireSpecialAbility();
	}
		
	void EndTurn()
	{
		if (c_IsUsingAbility)
		{
			switch(c_GameHero)
			{
				case GameHero.King: GameLogic.c_CurrentRankBoost = 0; break;
			}

			c_IsUsingAbility = false;
		}
	}

	void FireSpecialAbility()
	{
		//Check if you have sufficient ability points for player.
		int playerAbilityPoints = c_IsPlayerHero ? GameLogic.c_PlayerAbilityPoints : GameLogic.c_OpponentAbilityPoints;
		// With fewer than 3 points nothing happens and c_IsUsingAbility stays false.
		if (playerAbilityPoints < 3)
			return;
		
		switch(c_GameHero)
		{
			case GameHero.King: GameLogic.c_CurrentRankBoost = 1; break;
			// If the turn had already reached EndTurn, the Mage sets it back to SelectionTurn so
			// the extra action point can be used.
			case GameHero.Mage: if (GameLogic.c_GameState == GameLogic.GameState.EndTurn) GameLogic.c_GameState = GameLogic.GameState.SelectionTurn; GameLogic.c_CurrentMovePoints ++; GameLogic.c_CurrentActionPoints ++; GameEvents.TriggerUpdateActionPoints(); break;
		}

		c_IsUsingAbility = true;
		// Only the clicked hero's side loses the 3 points.
		GameLogic.c_PlayerAbilityPoints -= c_IsPlayerHero ? 3 : 0;
		GameLogic.c_OpponentAbilityPoints -= c_IsPlayerHero ? 0 : 3;
		GameEvents.TriggerUpdateAbilityPoints();
	}
}
