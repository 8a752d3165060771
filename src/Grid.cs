using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the tile board and runs hover, placement, selection, movement, combat, flag pickup and
/// win checks. Every grid is indexed [x, y], x being the horizontal tile count.
/// </summary>
public class Grid : MonoBehaviour 
{
	/// <summary>
	/// Set when both ranks are equal; both units die once both attack animations have ended.
	/// </summary>
	bool c_UnitsTied;

	/// <summary>
	/// The card following the mouse while placing; null otherwise.
	/// </summary>
	Card c_DraggedCard;

	//Binary array for all its tiles, 0 = movements open, 1 = no movement option.
	int[,] c_BinaryTileGrid;

	//Binary array for all units on the grid, 0 = no unit, 1 = unit.
	int[,] c_BinaryOccupationGrid;

	//Assigned array of the tiles from the board.
	Tile c_AttackingTile, c_DyingTile, c_SelectedTile;
	/// <summary>
	/// c_BinaryOccupationGrid must mirror which tiles hold a c_Unit; every place that adds, moves
	/// or removes a unit updates both.
	/// </summary>
	Tile[,] c_TileGrid;

	/* --- Unity Methods --- */
	void Start()
	{
		Application.targetFrameRate = 60;

		// This refers to the shared map array, not a copy. BuildTiles loops over its lengths, so
		// they must not exceed the tile counts used for the other two grids.
		c_BinaryTileGrid = GameLogic.c_StandardMap;
		c_TileGrid = new Tile[GameLogic.c_AmountOfTilesHorizontal, GameLogic.c_AmountOfTilesVertical];
		c_BinaryOccupationGrid = new int[GameLogic.c_AmountOfTilesHorizontal, GameLogic.c_AmountOfTilesVertical];

		GameLogic.BuildUpLogic();
		BuildTiles();

		GameLogic.c_GameState = GameLogic.GameState.PlacementTurn;

		// Spawner picks and turn switches reach the grid only through these events.
		GameEvents.RankSpawnerSelected += RankSpawnerSelected;
		GameEvents.SwitchTurns += SwitchTurns;
	}

	void Update()
	{
		//Highlighting random tiles along the way.
		bool highlightCheck = false;
		// Every frame each tile is set Highlighted or DeHighlighted; only the first tile the mouse
		// ray hits counts as hovered.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		Tile hoveredTile = null;

		foreach (Tile tile in c_TileGrid)
		{
			if (tile.GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity) && !highlightCheck)
			{
				tile.SetNewState(Tile.TileState.Highlighted);
				highlightCheck = true;
				hoveredTile = tile;
			}
			else
			{
				tile.SetNewState(Tile.TileState.DeHighlighted);
			}
		}


		switch(GameLogic.c_GameState)
		{
			case GameLogic.GameState.PlacingUnit:
				
				//Check for hoverdtile, if hoveredtile is valid, make it follow within boundaries of the grid else move unit allong with the players movement.
				Vector3 movePosition;
				// Over a tile the card snaps to its centre; off the board it follows the mouse in
				// world space.
				if (hoveredTile != null)
					movePosition = hoveredTile.transform.position;
				else
				{
					movePosition = Input.mousePosition;
					// ScreenToWorldPoint reads z as depth, taken here from the camera's and grid's
					// z positions.
					movePosition.z = Camera.main.transform.position.z - transform.position.z;
					movePosition = Camera.main.ScreenToWorldPoint(movePosition);
				}

				//Move card along with mouse.
				c_DraggedCard.c_IsDragging = true;
				c_DraggedCard.MoveTo(movePosition);
		
				break;

			case GameLogic.GameState.AttackingUnit:
			
				bool attackEnded = false;

				// Wait for the winner's attack animation to finish before removing the loser.
				if (!c_UnitsTied)
				{
					if (c_AttackingTile.c_Unit.c_CurrentCardAnimationState == Card.CardAnimationState.AttackEnded)
					{
						attackEnded = true;
					
						// The loser is removed first so its tile is empty in both grids before the
						// winner may move onto it.
						KillUnitOnTile(c_DyingTile);

						// Only an attacker that started the fight advances; a defender that wins
						// stays where it is.
						if (c_AttackingTile == c_SelectedTile)
						{
							//When an attacking card wins from another card, move to that card's position and retain matching movement benefits.
							if (CheckUnitToMoveToArea(c_SelectedTile.c_Unit.c_CardType.c_IsAbleToMoveToArea, c_DyingTile.c_TileType.c_AreaType) || c_DyingTile.c_TileType.c_AreaType == TileType.AreaType.Ground)
							{
								// MoveUnit spends another move and action point and sets
								// MovingUnit, which CheckFlagStatus needs to act.
								MoveUnit(c_DyingTile);
								CheckFlagStatus(c_DyingTile);
							}
						}	
					}
				}
				else
				{
					// A tie waits for both animations, then removes both units.
					if (c_AttackingTile.c_Unit.c_CurrentCardAnimationState == Card.CardAnimationState.AttackEnded && c_DyingTile.c_Unit.c_CurrentCardAnimationState == Card.CardAnimationState.AttackEnded)
					{
						attackEnded = true;
						c_UnitsTied = false;
						KillUnitOnTile(c_DyingTile);
						KillUnitOnTile(c_AttackingTile);
					}
				}

				//Unit combat calculations, after animation is played.
				if (attackEnded)
				{
					// ShowingResults may have been set by CheckFlagStatus during the advance
					// above.
					if (GameLogic.c_GameState == GameLogic.GameState.ShowingResults) {} //A won game keeps showing its results.
					else if (GameLogic.c_CurrentActionPoints <= 0)
						GameLogic.c_GameState = GameLogic.GameState.EndTurn;						
					else
						GameLogic.c_GameState = GameLogic.GameState.SelectionTurn;

					// Clearing all three tiles ends the fight; the state change keeps this case
					// from running again.
					c_DyingTile = null;
					c_AttackingTile = null;
					c_SelectedTile = null;
				}

				break;
		}
			
		//Relay mouse up to get rid of dragged card using mouse.
		if (Input.GetMouseButtonUp(0))
		{
			// EndGame is checked before ShowingResults advances, so leaving the results takes two
			// separate clicks.
			if (GameLogic.c_GameState == GameLogic.GameState.EndGame)
			{
				GameEvents.ResetGame();
				GameLogic.ResetGame();
				Application.LoadLevel("MainMenu");
			}

			if (GameLogic.c_GameState == GameLogic.GameState.ShowingResults)
				GameLogic.c_GameState = GameLogic.GameState.EndGame;


			// c_IsClickingTarget is set when the press began on an Interactable; only a release
			// elsewhere cancels placing or selecting.
			if (!GameLogic.c_IsClickingTarget)
			{
				switch(GameLogic.c_GameState)
				{
					case GameLogic.GameState.PlacingUnit:
						
						// Tell the spawner the rank was not used before the card is destroyed.
						GameEvents.TriggerCardCreationCancelled(GameLogic.c_PlayerIDForTurn, c_DraggedCard.c_CardType.c_Rank);
						c_DraggedCard.DestroySelf();
						c_DraggedCard = null;
						GameLogic.c_GameState = GameLogic.GameState.PlacementTurn;

						break;

					case GameLogic.GameState.SelectingUnit:

						c_SelectedTile = null;
						GameLogic.c_GameState = GameLogic.GameState.SelectionTurn;	
						RemoveAllTileStates();

						break;
				}
			}
			else
				GameLogic.c_IsClickingTarget = false;

			GameLogic.c_IsDraggingScreen = false;
		}

	}

	/// <summary>
	/// Same reset and scene change as a click in EndGame.
	/// </summary>
	public void ForceQuit()
	{
		GameEvents.ResetGame();
		GameLogic.ResetGame();
		Application.LoadLevel("MainMenu");
	}

	/* --- Custom Methods --- */
	void BuildTiles()
	{
		// Lays the map out centred on the origin. With 10 columns of width 1, startPos.x = -5 +
		// 0.5 = -4.5, so columns sit at -4.5 to 4.5.
		GameObject TilePF = Resources.Load("Prefabs/TilePF") as GameObject;
		Quaternion TilePFOrient = new Quaternion();

		Vector2 tilePF_Size = new Vector2(TilePF.transform.localScale.x, TilePF.transform.localScale.z);

		Vector2 startPos = new Vector2 (-c_BinaryTileGrid.GetLength(0) * tilePF_Size.x / 2f + tilePF_Size.x / 2f, -c_BinaryTileGrid.GetLength(1) * tilePF_Size.y / 2f + tilePF_Size.y / 2f);

		for (int i = 0; i < c_BinaryTileGrid.GetLength(0); i++)
		{
			for (int j = 0; j < c_BinaryTileGrid.GetLength(1); j++)
			{
				GameObject Tile_Clone = Instantiate(TilePF, new Vector3(startPos.x + i * tilePF_Size.x, 0, startPos.y + j * tilePF_Size.y), TilePFOrient) as GameObject;

				//Attach the respective script components with default values to the newly created tile prefab instances.
				var tile = Tile_Clone.GetComponent<Tile>();
				var tileType = new TileType();

				// The map value picks the tile's assets.
				tileType.c_AssetIndex = c_BinaryTileGrid[i,j];
				tile.c_TileType = tileType;		
				tileType.BuildType();	
				tile.UpdateMaterial();

				c_TileGrid[i, j] = tile;
					                     
				Tile_Clone.transform.parent = transform;
				tile.c_GridPosition = new int[]{i, j};
			}
		}
	}

	/// <summary>
	/// Checks only the four orthogonal neighbours; at an edge the clamp falls back to i or j, which
	/// the != test skips, so a corner yields two tiles. [0] holds enterable empty tiles, [1]
	/// everything else, including every occupied neighbour. A unit with move timeout above 0 gets
	/// all neighbours in [1]. The tile at (i, j) must hold a unit.
	/// </summary>
	List<Tile>[] CheckAvailableSurroundingTiles(int i, int j)
	{
		//Check for array out of bounds, then creating debug assert area.
		var first_x = (i - 1 >= 0) ? i - 1 : i;
		var last_x = (i + 1 < c_BinaryOccupationGrid.GetLength(0)) ? i + 1 : i;

		var first_y = (j - 1 >= 0) ? j - 1 : j;
		var last_y = (j + 1 < c_BinaryOccupationGrid.GetLength(1)) ? j + 1 : j; 

		//index 0 = Available index1 = UnAvailable for movement purposes.
		var ReturnArray = new List<Tile>[2] {new List<Tile>(), new List<Tile>()};

		bool[] IsAbleToMoveToArea = c_TileGrid[i,j].c_Unit.c_CardType.c_IsAbleToMoveToArea;

		for (int X = first_x; X <= last_x; X++)
		{
			if (X != i)
			{
				if (c_TileGrid[i,j].c_Unit.c_MoveTimeOut <= 0)
				{
					if (c_BinaryOccupationGrid[X,j] == 0)
					{
						//If True add to active movement list if false add to unavailable.
						if (CheckUnitToMoveToArea(IsAbleToMoveToArea, c_TileGrid[X,j].c_TileType.c_AreaType) || c_TileGrid[X,j].c_TileType.c_AreaType == TileType.AreaType.Ground)
							ReturnArray[0].Add(c_TileGrid[X,j]);
						else
							ReturnArray[1].Add(c_TileGrid[X,j]);
						continue;
					}
					ReturnArray[1].Add(c_TileGrid[X,j]);
				}
				else
					ReturnArray[1].Add(c_TileGrid[X,j]);
			}
		}
		for (int Y = first_y; Y <= last_y; Y++)
		{
			if (Y != j)
			{
				if (c_TileGrid[i,j].c_Unit.c_MoveTimeOut <= 0)
				{
					if (c_BinaryOccupationGrid[i,Y] == 0)
					{
						if (CheckUnitToMoveToArea(IsAbleToMoveToArea, c_TileGrid[i,Y].c_TileType.c_AreaType) || c_TileGrid[i,Y].c_TileType.c_AreaType == TileType.AreaType.Ground)
							ReturnArray[0].Add(c_TileGrid[i,Y]);
						else
							ReturnArray[1].Add(c_TileGrid[i,Y]);
						continue;
					}
					ReturnArray[1].Add(c_TileGrid[i,Y]);
				}
				else
					ReturnArray[1].Add(c_TileGrid[i,Y]);
			}
		}

		return ReturnArray;
	}

	/// <summary>
	/// Acts only in MovingUnit and expects the tile to hold the unit that just moved. The flag spot
	/// is the middle row, (int)(rows / 2 - 0.5): 7 rows give 3, 8 rows also give 3. The player
	/// takes the flag in the last column and wins by carrying it to column 0; the opponent mirrors
	/// this.
	/// </summary>
	void CheckFlagStatus(Tile tile)
	{
		if (GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID)
		{
			if (GameLogic.c_GameState == GameLogic.GameState.MovingUnit)
			{
				//Checking opponant flag status, movement and carriage to base or end zone.
				if (GameLogic.c_IsOpponentFlagAtBase)
				{
					//Check if it has stand on a tile in flag range.
					if (tile.c_GridPosition[0] == (c_TileGrid.GetLength(0) - 1) && tile.c_GridPosition[1] == (int)(c_TileGrid.GetLength(1) / 2f - 0.5f))
					{
						Vector3 targetPosition = tile.transform.position;
						// Keep the flag's own height so it slides over the tile.
						targetPosition.y = GameLogic.c_OpponentFlag.transform.position.y;

						tile.c_Unit.c_IsCarryingFlag = true;
						GameLogic.c_OpponentFlag.MoveTo(targetPosition);
						// Parenting makes the flag travel with the carrier; localScale 1 then
						// gives it the carrier's world scale.
						GameLogic.c_OpponentFlag.transform.parent = tile.c_Unit.transform;
						GameLogic.c_OpponentFlag.transform.localScale = new Vector3(1,1,1);
						GameLogic.c_IsOpponentFlagAtBase = false;
					}
				}
				else
				{
					//Check if it has stand on a tile in flag range with conditionals.
					if (tile.c_Unit.c_IsCarryingFlag)
					{
						if (tile.c_GridPosition[0] == 0 && tile.c_GridPosition[1] == (int)(c_TileGrid.GetLength(1) / 2f - .5f))
						{
							GameLogic.c_WinningPlayerID = GameLogic.c_PlayerID;
							GameLogic.c_GameState = GameLogic.GameState.ShowingResults;
							GameEvents.TriggerGameEnded();
						}
					}
				}
			}
		}
		else
		{
			if (GameLogic.c_GameState == GameLogic.GameState.MovingUnit)
			{
				//Checking player flag status, movement and carriage to base or end zone.
				if (GameLogic.c_IsPlayerFlagAtBase)
				{
					//Check if it has stand on a tile in flag range.
					if (tile.c_GridPosition[0] == 0 && tile.c_GridPosition[1] == (int)(c_TileGrid.GetLength(1) / 2f - 0.5f))
					{
						Vector3 targetPosition = tile.transform.position;
						targetPosition.y = GameLogic.c_PlayerFlag.transform.position.y; 

						tile.c_Unit.c_IsCarryingFlag = true;
						GameLogic.c_PlayerFlag.MoveTo(targetPosition);
						GameLogic.c_PlayerFlag.transform.parent = tile.c_Unit.transform;
						GameLogic.c_PlayerFlag.transform.localScale = new Vector3(1,1,1);
						GameLogic.c_IsPlayerFlagAtBase = false;
					}
				}
				else
				{
					//Check if it has stand on a tile in flag range with conditionals.
					if (tile.c_Unit.c_IsCarryingFlag)
					{
						if (tile.c_GridPosition[0] == c_TileGrid.GetLength(0) - 1 && tile.c_GridPosition[1] == (int)(c_TileGrid.GetLength(1) / 2f - 0.5f))
						{
							GameLogic.c_WinningPlayerID = GameLogic.c_OpponentID;
							GameLogic.c_GameState = GameLogic.GameState.ShowingResults;
							GameEvents.TriggerGameEnded();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The target must be an occupied neighbour from list [1]; clicking one's own unit returns
	/// false and costs nothing. c_SelectedTile must be set.
	/// </summary>
	bool CheckForCombat(Tile assignedTile)
	{
		var tileList = CheckAvailableSurroundingTiles(c_SelectedTile.c_GridPosition[0], c_SelectedTile.c_GridPosition[1]);

		foreach (Tile neighbourTile in tileList[1])
		{
			if (neighbourTile == assignedTile)
			{
				//If given tile is a tile with your own unit on it Return false and don't engage combat.
				if (neighbourTile.c_Unit.c_PlayerID == c_SelectedTile.c_Unit.c_PlayerID)
					return false;

				// Points are spent before the fight starts.
				GameLogic.c_CurrentAttackPoints --;
				GameLogic.c_CurrentActionPoints --;
				GameEvents.TriggerUpdateActionPoints();

				EngageCombatForTile(neighbourTile);
				return true;
			}
		}
		return false;
	}

	bool CheckUnitToMoveToArea(bool[] IsAbleToMoveToArea, TileType.AreaType areaType)
	{
		// areaType must be below 4, the size of the card's area array.
		return IsAbleToMoveToArea[(int)areaType];
	}

	/// <summary>
	/// Runs only after placement; a side with no units left loses, and if neither has any the
	/// winner is 0.
	/// </summary>
	void CheckWinConditions()
	{
		if (GameLogic.c_IsPlacementOver)
		{
			var hasUnits = new bool[2];

			foreach (Tile tile in c_TileGrid)
			{
				if (tile.c_Unit)
				{
					// Stop scanning once both sides are known to have units.
					if (hasUnits[0] && hasUnits[1] == true)
						break;

					hasUnits[tile.c_Unit.c_PlayerID == GameLogic.c_PlayerID ? 0 : 1] = true;
				}
			}

			if (hasUnits[0] == false || hasUnits[1] == false)
			{	
				if (hasUnits[0] == false && hasUnits[1] == false)
					GameLogic.c_WinningPlayerID = 0;
				else
					GameLogic.c_WinningPlayerID = hasUnits[0] ? GameLogic.c_PlayerID : GameLogic.c_OpponentID;

				GameLogic.c_GameState = GameLogic.GameState.ShowingResults;
				GameEvents.TriggerGameEnded();
			}
		}
	}

	//Creating units based on creation list.
	void CreateUnit(Tile tile)
	{
		// Ranks load prefabs by name, e.g. rank 3 loads "Prefabs/CardRank3PF". c_DraggedCard must
		// exist; the new unit starts at its position and glides to the tile.
		int rank = GameLogic.c_CurrentSelectedRankToSpawn;

		GameObject CardRankPF = Resources.Load("Prefabs/CardRank" + rank + "PF") as GameObject;
		Quaternion cardOrient = CardRankPF.transform.rotation;
		Vector3 cardPosition = c_DraggedCard.transform.position;

		cardPosition.y = CardRankPF.transform.position.y;

		//Attach the respective script components with default values to the newly created unit prefab instances.
		tile.c_Unit = (Instantiate(CardRankPF, cardPosition, cardOrient) as GameObject).GetComponent<Card>();
		tile.c_Unit.c_PlayerID = GameLogic.c_PlayerIDForTurn;
		tile.c_Unit.c_CardType = new CardType();

		var cardType = tile.c_Unit.c_CardType;

		cardType.c_Rank = rank;
		cardType.BuildType();

		tile.c_Unit.MoveTo(tile.transform.position);
		tile.c_Unit.UpdateMaterial();

		GameEvents.TriggerCreatedCard(GameLogic.c_PlayerIDForTurn, rank);

		// Placing a flag ends the pick, so only one flag is placed per pick; other ranks keep the
		// dragged card for further placements.
		if (GameLogic.c_CurrentSelectedRankToSpawn == (int)GameLogic.Rank.Flag)
		{
			c_DraggedCard.DestroySelf();
			c_DraggedCard = null;
			GameLogic.c_GameState = GameLogic.GameState.PlacementTurn;
		}
	}

	/// <summary>
	/// c_AttackingTile ends up as the winner, which plays the attack animation, and c_DyingTile as
	/// the loser, whoever started the fight. The defender is revealed first.
	/// </summary>
	void EngageCombatForTile(Tile tile)
	{
		GameLogic.c_GameState = GameLogic.GameState.AttackingUnit;
		tile.c_Unit.SetNewCardState(Card.CardState.Visible);

		// The King's boost raises the attacker's rank, so it can also move a fight into or out of
		// the Spy and Dragon special case.
		int attackingRank = c_SelectedTile.c_Unit.c_CardType.c_Rank + GameLogic.c_CurrentRankBoost;
		int defendingRank = tile.c_Unit.c_CardType.c_Rank;

		//Scenario for 1 and 5.
		if (attackingRank == (int)GameLogic.Rank.Spy && defendingRank == (int)GameLogic.Rank.Dragon || attackingRank == (int)GameLogic.Rank.Dragon && defendingRank == (int)GameLogic.Rank.Spy)
		{ 
			if (attackingRank == (int)GameLogic.Rank.Spy)
			{
				c_DyingTile = tile;
				c_AttackingTile = c_SelectedTile;
			}
			else
			{
				c_DyingTile = c_SelectedTile;
				c_AttackingTile = tile;
			}

			c_AttackingTile.c_Unit.c_IsDiscovered = true;
			c_AttackingTile.c_Unit.SetNewCardAnimationState(Card.CardAnimationState.Attacking);

			return;
		}

		// Lower rank loses; e.g. a boosted 3 against a 4 counts as 4 and ties.
		if (attackingRank < defendingRank)
		{
			c_DyingTile = c_SelectedTile;
			c_AttackingTile = tile;
		} 
		else if (attackingRank > defendingRank) 
		{
			c_DyingTile = tile;
			c_AttackingTile = c_SelectedTile;
		} 
		else 
		{
			c_DyingTile = c_SelectedTile;
			c_AttackingTile = tile;
			c_UnitsTied = true;
			c_DyingTile.c_Unit.SetNewCardAnimationState(Card.CardAnimationState.Attacking);
		}

		c_AttackingTile.c_Unit.c_IsDiscovered = true;
		c_AttackingTile.c_Unit.SetNewCardAnimationState(Card.CardAnimationState.Attacking);
	}

	/// <summary>
	/// The tile must hold a unit. The killed card's owner gains the ability point.
	/// </summary>
	void KillUnitOnTile(Tile tile)
	{
		//Add ability point to player from killed card with your color, else add to opponent. 
		GameLogic.c_PlayerAbilityPoints += tile.c_Unit.c_PlayerID == GameLogic.c_PlayerID ? 1 : 0;
		GameLogic.c_OpponentAbilityPoints += tile.c_Unit.c_PlayerID == GameLogic.c_PlayerID ? 0 : 1;

		GameEvents.TriggerUpdateAbilityPoints();

		c_BinaryOccupationGrid[tile.c_GridPosition[0], tile.c_GridPosition[1]] = 0;

		tile.c_Unit.DestroySelf();
		tile.c_Unit = null;
	}

	/// <summary>
	/// assignedTile must hold a unit. In SelectionTurn it selects an own unit and marks its
	/// neighbours; in PlacementTurn it picks an own unit back up for re-placing.
	/// </summary>
	void MakeTileSelected(Tile assignedTile)
	{
		if (GameLogic.c_GameState == GameLogic.GameState.SelectionTurn)
		{
			if (assignedTile.c_Unit.c_PlayerID == GameLogic.c_PlayerIDForTurn)
			{	
				assignedTile.SetNewState(Tile.TileState.Selected);

				c_SelectedTile = assignedTile;

				var tileList = CheckAvailableSurroundingTiles(assignedTile.c_GridPosition[0], assignedTile.c_GridPosition[1]);

				foreach (Tile neighbourTile in tileList[0])
				{
					neighbourTile.SetNewState(Tile.TileState.Available);	
				}

				foreach (Tile neighbourTile in tileList[1])
				{
					neighbourTile.SetNewState(Tile.TileState.UnAvailable);	
				}
								
				GameLogic.c_GameState = GameLogic.GameState.SelectingUnit;
			}
		}
		else if (GameLogic.c_GameState == GameLogic.GameState.PlacementTurn && assignedTile.c_Unit.c_PlayerID == GameLogic.c_PlayerIDForTurn)
		{
			//Removing unit from matrix + tile + setting up dragged card parameters.
			c_BinaryOccupationGrid[assignedTile.c_GridPosition[0], assignedTile.c_GridPosition[1]] = 0;
			c_DraggedCard = assignedTile.c_Unit;
			assignedTile.c_Unit = null;

			RemoveAllTileStates();
			ShowPlacingAvailability();

			GameLogic.c_GameState = GameLogic.GameState.PlacingUnit;
			// Setting the rank lets PlaceUnitOnTile accept the card again.
			GameLogic.c_CurrentSelectedRankToSpawn = c_DraggedCard.c_CardType.c_Rank;

			GameEvents.TriggerRankSpawnerSelected();
			GameEvents.TriggerReplacingCard(GameLogic.c_PlayerIDForTurn, c_DraggedCard.c_CardType.c_Rank);
		}
	}

	/// <summary>
	/// c_SelectedTile must hold a unit. Moving costs one move and one action point, and leaves the
	/// selection empty.
	/// </summary>
	void MoveUnit(Tile assignedTile)
	{
		GameLogic.c_GameState = GameLogic.GameState.MovingUnit;
		GameLogic.c_CurrentMovePoints --;
		GameLogic.c_CurrentActionPoints --;
		GameEvents.TriggerUpdateActionPoints();
		
		//If card isn't able to move on ground area add 2 turn movement offset.
		if (assignedTile.c_TileType.c_AreaType == TileType.AreaType.Ground)
		{
			if (!c_SelectedTile.c_Unit.c_CardType.c_IsAbleToMoveToArea[(int)TileType.AreaType.Ground])
				c_SelectedTile.c_Unit.c_MoveTimeOut +=2;
		}	

		// Both grids are updated before the unit changes tiles so they stay in step.
		c_BinaryOccupationGrid[c_SelectedTile.c_GridPosition[0], c_SelectedTile.c_GridPosition[1]] = 0;
		c_BinaryOccupationGrid[assignedTile.c_GridPosition[0], assignedTile.c_GridPosition[1]] = 1;

		c_SelectedTile.c_Unit.MoveTo(assignedTile.transform.position);
		assignedTile.c_Unit = c_SelectedTile.c_Unit;
		c_SelectedTile.c_Unit = null; 
		
		c_SelectedTile = null;
	}

	void PlaceUnitOnTile(Tile tile)
	{
		tile.SetNewState(Tile.TileState.DeHighlighted);

		// Needs a tile marked Available, no unit on it and a chosen rank.
		if (tile.c_CurrentState == Tile.TileState.Available && c_BinaryOccupationGrid[tile.c_GridPosition[0], tile.c_GridPosition[1]] == 0 && GameLogic.c_CurrentSelectedRankToSpawn != (int)GameLogic.Rank.None)
		{
			CreateUnit(tile);

			c_BinaryOccupationGrid[tile.c_GridPosition[0], tile.c_GridPosition[1]] = 1;

			RemoveAllTileStates();
			ShowPlacingAvailability();
		}
	}

	//Catches sent through gameevents delegation from the Rank spawner.
	void RankSpawnerSelected()
	{
		if (GameLogic.c_CurrentSelectedRankToSpawn != (int)GameLogic.Rank.None)
		{
			var targetLocalPosition = Vector3.zero;

			if (c_DraggedCard)
			{
				targetLocalPosition = c_DraggedCard.transform.position;
				c_DraggedCard.DestroySelf();
				c_DraggedCard = null;
			}

			int rank = GameLogic.c_CurrentSelectedRankToSpawn;

			GameObject CardRankPF = Resources.Load("Prefabs/CardRank" + rank + "PF") as GameObject;
			Quaternion cardOrient = CardRankPF.transform.rotation;

			targetLocalPosition.y = CardRankPF.transform.position.y;

			//Attach the respective script components with default values to the newly created unit prefab instances.
			c_DraggedCard = (Instantiate(CardRankPF, targetLocalPosition, cardOrient) as GameObject).GetComponent<Card>();
			c_DraggedCard.c_PlayerID = GameLogic.c_PlayerIDForTurn;
			c_DraggedCard.c_CardType = new CardType();

			var cardType = c_DraggedCard.c_CardType;

			cardType.c_Rank = rank;
			cardType.BuildType();

			c_DraggedCard.UpdateMaterial();

			GameLogic.c_GameState = GameLogic.GameState.PlacingUnit;
		}
	}

	void RemoveAllTileStates()
	{
		foreach (Tile tile in c_TileGrid)
		{
			tile.SetNewState(Tile.TileState.None);	
		}		
	}

	//Demonstrate the units that can spawn with highlights, also clears all the highlights.
	void ShowPlacingAvailability()
	{
		//If player is no longer in placement turn.
		if (GameLogic.c_PlayerIDForTurn == 0)
			return;

		//Check which tiles are part of placement area of player.
		int columnLength = c_BinaryTileGrid.GetLength(1);
		int placementColumns = 3;
		int i = 0;
		int end = columnLength * placementColumns;

					 
		if (GameLogic.c_PlayerIDForTurn != GameLogic.c_PlayerID)
		{
			i = (c_BinaryTileGrid.Length - (columnLength * placementColumns));
			end = c_BinaryTileGrid.Length;
		}

		for (; i < end; i++)
		{
			int x = Mathf.FloorToInt(i / columnLength);
			int y = i - (x * columnLength);
				
			if (c_BinaryOccupationGrid[x, y] == 0 && c_TileGrid[x, y].c_TileType.c_AreaType == TileType.AreaType.Ground)
				c_TileGrid[x, y].SetNewState(Tile.TileState.Available);
			else
				c_TileGrid[x, y].SetNewState(Tile.TileState.UnAvailable);
		}
	}
	
	//Catches sent through gameevents delegation from the gamemanager.
	void SwitchTurns()
	{
		RemoveAllTileStates();

		if (GameLogic.c_GameState == GameLogic.GameState.PlacementTurn)
			ShowPlacingAvailability();

		//Check if winning conditions have been met.
		CheckWinConditions();
	}

	/// <summary>
	/// A unit click selects when nothing is selected, otherwise tries an attack; an empty tile is
	/// entered only if selection marked it Available.
	/// </summary>
	void TileClicked(Tile clickedTile)
	{
		//Just place your unit in placing state or continue.
		if (GameLogic.c_GameState == GameLogic.GameState.PlacingUnit)
			PlaceUnitOnTile(clickedTile);
		else
		{
			//If there's an available unit on that tile, check game state. If it's your unit act upon that else.
			if (clickedTile.c_Unit)
			{
				//If tile is selected deselect, when not attacking makeTile selected.
				if (!c_SelectedTile)
					MakeTileSelected(clickedTile);
				else
				{
					//If there's units in scope and there are attack points available and there are action points left.
					if (GameLogic.c_CurrentAttackPoints > 0 && GameLogic.c_CurrentActionPoints > 0)
					{
						//Clear units in scope when button is pressed, break when reached unit in scope. Press attack points.
						if (CheckForCombat(clickedTile))
							RemoveAllTileStates();
					}
				}
			}
			//Clicking an empty tile = movement.
			else
			{
				if (GameLogic.c_GameState != GameLogic.GameState.PlacementTurn)
				{				
					if (clickedTile.c_CurrentState == Tile.TileState.Highlighted)
						clickedTile.SetNewState(Tile.TileState.DeHighlighted);

					if (clickedTile.c_CurrentState == Tile.TileState.Available)
					{
						MoveUnit(clickedTile);
						// Must follow MoveUnit, which sets MovingUnit and puts the unit on this
						// tile.
						CheckFlagStatus(clickedTile);

						if (GameLogic.c_GameState == GameLogic.GameState.ShowingResults) {} //A won game keeps showing its results.
						else if (GameLogic.c_CurrentActionPoints <= 0)
							GameLogic.c_GameState = GameLogic.GameState.EndTurn;						
						else
							GameLogic.c_GameState = GameLogic.GameState.SelectionTurn;

						RemoveAllTileStates();
					}
				}
			}
		}	
	}
}
