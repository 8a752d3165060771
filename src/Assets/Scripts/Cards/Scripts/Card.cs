/*
 * Drives one placed unit card on the board. Update eases the card's position and Euler rotation
 * toward targets that MoveTo and RotateCard record, and keeps the Animator in step through
 * SetNewCardAnimationState. Start lifts the card 0.3 above its spawn height, turns it toward the
 * camera and subscribes to the static GameEvents.SwitchTurns. Each turn switch then shows or hides
 * the card's children by whose turn it is, and once placement is over lowers the card and turns it
 * back to zero rotation. DestroySelf sends any carried flag home and unsubscribes before
 * destroying the object.
 */
using UnityEngine;

public class Card : MonoBehaviour {

	/** ENUMERATIONS **/
	public enum CardState
	{
		Visible,
		Invisible,
	}

	public enum CardAnimationState
	{
		Attacking,
		AttackEnded,
		Idle,
		Walking,
	}

	/** MEMBER VARIABLES **/
	public bool c_IsCarryingFlag, c_IsDiscovered, c_IsDragging, c_IsMoving, c_IsRotating;
	public CardAnimationState c_CurrentCardAnimationState;
	public CardState c_CurrentCardState;
	public CardType c_CardType;
	/// <summary>
	/// c_MoveTimeOut is counted down by one on each of the owner's turns and never goes below zero.
	/// </summary>
	public int c_CardID, c_MoveTimeOut, c_PlayerID;
	/// <summary>
	/// Last tint applied by SetNewTileState; it starts at None, so a first request for None changes
	/// nothing.
	/// </summary>
	public Tile.TileState c_CurrentTileState = Tile.TileState.None;

	/** PRIVATES **/
	private Animator c_Animator;
	/// <summary>
	/// Two floors for the destination's y: index 0 is the spawn y and index 1 is 0.3 higher. MoveTo
	/// uses index 1 while c_IsDragging is set and index 0 otherwise.
	/// </summary>
	private float[] c_YMinimal = new float[2];
	private Vector3 c_CurrentRotation;
	private Vector3 c_MoveDestination;
	private Vector3 c_RotateDestination;
	/// <summary>
	/// Offset from where the card stood when MoveTo was called to the destination. It stays fixed
	/// during the move, so Update can measure progress as total minus remaining.
	/// </summary>
	private Vector3 c_TotalMoveDistance;
	private Vector3 c_TotalRotateDistance;

	void Start () {
		if (!c_Animator) {
			c_Animator = transform.GetComponentInChildren<Animator>();
		}
		SetNewCardAnimationState(CardAnimationState.Idle);
		
		// The spawn height becomes the ground floor and the lifted floor sits 0.3 above it; a card
		// spawned at y = 1.0 gets floors 1.0 and 1.3.
		c_YMinimal[0] = transform.position.y;
		c_YMinimal[1] = c_YMinimal[0] + 0.3f;

		
		GetComponentInChildren<Shield>().BuildShieldForPlayerID(c_PlayerID);
		
		// Dragging selects the lifted floor, so MoveTo raises the stored destination's y to at
		// least c_YMinimal[1]. RotateCard(true) then tilts the card toward the camera.
		c_IsDragging = true;
		MoveTo(c_MoveDestination);
		RotateCard(true);

		// SwitchTurns is a static event, so the handler stays attached until DestroySelf removes
		// it.
		GameEvents.SwitchTurns += SwitchTurns;
	}
	
	void Update () {
		// During PlacingUnit the lift and camera-facing rotation are requested again every frame,
		// which restarts both eases from the current pose.
		if(GameLogic.c_GameState == GameLogic.GameState.PlacingUnit)
		{
			c_IsDragging = true;
			MoveTo(c_MoveDestination);
			RotateCard(true);
		}
		/** MOVEMENT **/
		if (c_IsMoving) {
			// Each axis advances by a step that GameLogic.SmoothStepForDistance computes from the
			// total offset, the distance already covered (total minus remaining) and fixed tuning
			// values.
			float x = transform.position.x + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.x, c_TotalMoveDistance.x - (c_MoveDestination.x - transform.position.x), 2.5f, 5.0f, -0.0025f, 0.0025f);
			float y = transform.position.y + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.y, c_TotalMoveDistance.y - (c_MoveDestination.y - transform.position.y), 2.5f, 5.0f, -0.0025f, 0.0025f);
			float z = transform.position.z + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.z, c_TotalMoveDistance.z - (c_MoveDestination.z - transform.position.z), 2.5f, 5.0f, -0.0025f, 0.0025f);

			transform.position = new Vector3(x, y, z);

			float walkSpeedRatio = 0;
			if (GameLogic.c_GameState != GameLogic.GameState.PlacementTurn && GameLogic.c_GameState != GameLogic.GameState.PlacingUnit && c_CurrentCardAnimationState == CardAnimationState.Walking)
			{
				// Picks the dominant axis of the move: x if |x| > |y|, else y. z overrides both
				// when it is at least as large as each, so a total offset of (3, 0, 1) picks x.
				int distanceDimension = Mathf.Abs(c_TotalMoveDistance.x) > Mathf.Abs(c_TotalMoveDistance.y) ? 0 : 1;
				distanceDimension = Mathf.Abs(c_TotalMoveDistance.x) <= Mathf.Abs(c_TotalMoveDistance.z) && Mathf.Abs(c_TotalMoveDistance.y) <= Mathf.Abs(c_TotalMoveDistance.z) ? 2 : distanceDimension;
				switch(distanceDimension)
				{
				case 0:
					// The ratio of remaining to total distance falls from 1 to 0, so animator
					// speed eases from 2.15 at the start to 0.15 at arrival; halfway it is 1.15.
					walkSpeedRatio = (c_MoveDestination.x - transform.position.x) / c_TotalMoveDistance.x;
					c_Animator.speed = walkSpeedRatio * 2.0f + 0.15f;
					break;
				case 1:
					walkSpeedRatio = (c_MoveDestination.y - transform.position.y) / c_TotalMoveDistance.y;
					c_Animator.speed = walkSpeedRatio * 2.0f + 0.15f;
					break;
				case 2:
					walkSpeedRatio = (c_MoveDestination.z - transform.position.z) / c_TotalMoveDistance.z;
					c_Animator.speed = walkSpeedRatio * 2.0f + 0.15f;
					break;
				}
			}
			// The move stops once the position matches the destination under Unity's approximate
			// Vector3 equality. An attacking card keeps its animation state and only has its speed
			// reset.
			if (c_MoveDestination == transform.position)
			{
				c_IsMoving = false;
				if(c_CurrentCardAnimationState != CardAnimationState.Attacking)
				{
					SetNewCardAnimationState(CardAnimationState.Idle);
				}
				else
				{
					c_Animator.speed = 1.0f;
				}
			}
		}

		/** ROTATION **/
		if (c_IsRotating) {
			// Uses the same stepping as movement with rotation tuning values, tracked in
			// c_CurrentRotation instead of being read back from the transform.
			float x = c_CurrentRotation.x + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.x, c_TotalRotateDistance.x - (c_RotateDestination.x - c_CurrentRotation.x), 0.8f, 3.0f, -0.0025f, 0.0025f);
			float y = c_CurrentRotation.y + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.y, c_TotalRotateDistance.y - (c_RotateDestination.y - c_CurrentRotation.y), 0.8f, 3.0f, -0.0025f, 0.0025f);
			float z = c_CurrentRotation.z + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.z, c_TotalRotateDistance.z - (c_RotateDestination.z - c_CurrentRotation.z), 0.8f, 3.0f, -0.0025f, 0.0025f);

			transform.rotation = Quaternion.Euler(x, y, z);
			c_CurrentRotation = new Vector3(x, y, z);
			// On arrival all rotation bookkeeping is zeroed. RotateCard reads the transform's
			// angles afresh, so the next rotation does not depend on these zeroed values.
			if(c_RotateDestination == c_CurrentRotation)
			{
				c_CurrentRotation = Vector3.zero;
				c_IsRotating = false;
				c_RotateDestination = Vector3.zero;
				c_TotalRotateDistance = Vector3.zero;
			}

		}

		/** ANIMATION **/
		if (c_CurrentCardAnimationState == CardAnimationState.Attacking) {
			// When Animator layer 0 reaches AttackEnded, the Animator bools switch to idle but the
			// recorded state becomes AttackEnded. Because that state has no Animator case, this
			// check stops firing, and a later Idle request rewrites the bools.
			if(c_Animator.GetCurrentAnimatorStateInfo(0).IsName("AttackEnded")) {
				SetNewCardAnimationState(CardAnimationState.Idle);
				c_CurrentCardAnimationState = CardAnimationState.AttackEnded;
			}
		}
	}

	public void DestroySelf() {
		// A flag carried by this player's card belongs to the opponent, so the opponent's flag is
		// sent home; for the opponent's card it is the other way round.
		if (c_IsCarryingFlag)
		{
			if (c_PlayerID == GameLogic.c_PlayerID)
			{
				GameLogic.c_OpponentFlag.MoveBackToHome();
				GameLogic.c_IsOpponentFlagAtBase = true;
			}
			else
			{
				GameLogic.c_PlayerFlag.MoveBackToHome();
				GameLogic.c_IsPlayerFlagAtBase = true;
			}
		}
		// Unsubscribing before the destroy keeps the static event from calling into the destroyed
		// component.
		GameEvents.SwitchTurns -= SwitchTurns;
		Destroy(transform.gameObject);
	}

	#region ANIMATION METHODS
	public void MoveTo(Vector3 destination) {
		// Clamps the destination's y to the current floor; with floors 1.0 and 1.3, a request for
		// y = 0.5 while dragging becomes 1.3.
		if (destination.y < c_YMinimal[c_IsDragging ? 1 : 0]) {
			destination.y = c_YMinimal[c_IsDragging ? 1 : 0];
		}
		// Returns after clamping when there is nothing to move, leaving c_IsMoving as it was.
		if (transform.position == destination) {
			return;
		}
		// Facing and the walking animation apply only outside the two placement states and while
		// the placing camera is inactive; otherwise the card just slides.
		if(GameLogic.c_GameState != GameLogic.GameState.PlacingUnit && GameLogic.c_GameState != GameLogic.GameState.PlacementTurn && !GameLogic.c_PlacingCamera.gameObject.activeSelf)
		{
			Vector3 newLocalScale = transform.localScale;
			// A negative x scale faces left: moving from x = 2 to x = -1 turns a positive scale
			// negative, and an unchanged x leaves the scale alone.
			if (destination.x < transform.position.x) {
				if (transform.localScale.x > 0) {
					newLocalScale.x = Mathf.Abs(newLocalScale.x) * -1.0f;
				}
			}
			else if (destination.x > transform.position.x) {
				if (transform.localScale.x < 0) {
					newLocalScale.x = Mathf.Abs(newLocalScale.x);
				}
			}
			if(newLocalScale.x != transform.localScale.x)
			{
				Shield shield = null;
				bool shieldWasActive = false;
				// Finds the child named Shield (the last one if several exist) and switches it on
				// so ScaleAppropriately runs on an active object, then restores its previous
				// active state. This path expects such a child with a Shield component.
				for(int i = 0; i < transform.childCount; i++)
				{
					if(transform.GetChild(i).name == "Shield")
					{
						shieldWasActive = transform.GetChild(i).gameObject.activeSelf;
						transform.GetChild(i).gameObject.SetActive(true);
						shield = transform.GetChild(i).GetComponent<Shield>();
					}
				}
				shield.gameObject.SetActive(true);
				shield.ScaleAppropriately(newLocalScale.x);
				shield.gameObject.SetActive(shieldWasActive);
			}
			transform.localScale = newLocalScale;
			SetNewCardAnimationState(CardAnimationState.Walking);
		}
		
		// The total offset is taken from the current position, so calling MoveTo again mid-move
		// restarts the ease from where the card is.
		c_MoveDestination = destination;
		c_TotalMoveDistance = new Vector3(c_MoveDestination.x - transform.position.x, c_MoveDestination.y - transform.position.y, c_MoveDestination.z - transform.position.z);
		c_IsMoving = true;
	}
	
	public void RotateCard(bool isOpening) {
		c_CurrentRotation = transform.rotation.eulerAngles;
		if(isOpening)
		{
			// The look target keeps the card's x and sets z to 5, so the direction has no x
			// component and the card only pitches toward the camera's height.
			Vector3 rotationPoint = Camera.main.transform.position;
			rotationPoint.x = transform.position.x;
			rotationPoint.z = 5.0f;
			Quaternion cameraRotation = Quaternion.LookRotation((rotationPoint - transform.position).normalized);
			c_RotateDestination = cameraRotation.eulerAngles;
			c_TotalRotateDistance = new Vector3(c_RotateDestination.x - transform.rotation.eulerAngles.x, c_RotateDestination.y - transform.rotation.eulerAngles.y, c_RotateDestination.z - transform.rotation.eulerAngles.z);
		}
		else if (c_CurrentRotation != Vector3.zero)
		{
			c_RotateDestination = Vector3.zero;
			c_TotalRotateDistance = new Vector3(c_RotateDestination.x - transform.rotation.eulerAngles.x, c_RotateDestination.y - transform.rotation.eulerAngles.y, c_RotateDestination.z - transform.rotation.eulerAngles.z);

		}
		else
		{
			return;
		}
		// The total offset comes from raw Euler angles, computed before
		// GameLogic.CalculateShortestRotation adjusts the destination from it.
		c_RotateDestination = GameLogic.CalculateShortestRotation(c_TotalRotateDistance, c_RotateDestination);
		c_IsRotating = true;
	}
	
	public void SetNewCardAnimationState(CardAnimationState state) {
		if (c_CurrentCardAnimationState != state) {
			// Looks up the Animator here in case Start has not cached it yet.
			if (!c_Animator) {
				c_Animator = transform.GetComponentInChildren<Animator>();
			}
			c_Animator.speed = 1.0f;
			// AttackEnded has no case, so requesting it only records the state and leaves the
			// Animator bools as they were.
			switch(state) {
			case CardAnimationState.Attacking:
				c_Animator.SetBool("IsAttacking", true);
				c_Animator.SetBool("IsIdle", false);
				c_Animator.SetBool("IsWalking", false);
				break;
			case CardAnimationState.Idle:
				c_Animator.SetBool("IsAttacking", false);
				c_Animator.SetBool("IsIdle", true);
				c_Animator.SetBool("IsWalking", false);
				break;
			case CardAnimationState.Walking:
				c_Animator.SetBool("IsAttacking", false);
				c_Animator.SetBool("IsIdle", false);
				c_Animator.SetBool("IsWalking", true);
				break;
			}
			c_CurrentCardAnimationState = state;
		}
		// Runs even when the state is unchanged, so any non-walking request also cancels the
		// ratio-based speed that Update sets.
		if (c_CurrentCardAnimationState != CardAnimationState.Walking) {
			c_Animator.speed = 1.0f;
		}
	}

	public void SetNewCardState(CardState state) {
		if (c_CurrentCardState != state) {
			Color color;
            switch (state)
            {
                case CardState.Visible:
                    color = new Color(1.0f, 1.0f, 1.0f);
                    break;
                case CardState.Invisible:
                    color = new Color(0.0f, 0.0f, 0.0f);
                    break;
                default:
                    color = new Color(1.0f, 0.0f, 1.0f);
                    break;
            }
			// A flag-carrying card leaves children without a SpriteRenderer untouched.
			for (int i = 0; i < transform.childCount; i++) {
				if (c_IsCarryingFlag && !transform.GetChild(i).GetComponent<SpriteRenderer>()) {
					continue;
				}
				// An undiscovered card in the Invisible state shows only its Shield child. Every
				// other case, including an Invisible but discovered card, shows every child except
				// the Shield.
				if (state == CardState.Invisible && !c_IsDiscovered) {
					if (transform.GetChild(i).name != "Shield")
					{
						// turn downed card invis
						transform.GetChild(i).gameObject.SetActive(false);
					}
					else
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
				} else {
					if (transform.GetChild(i).name == "Shield")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					else
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
				}
			}
			c_CurrentCardState = state;
		}
	}

	public void SetNewTileState(Tile.TileState state) {
		// Invisible cards ignore tints and c_CurrentTileState is not updated, so the next request
		// after the card becomes visible again is applied.
		if (c_CurrentCardState == CardState.Invisible)
        {
			return;
        }
		if (c_CurrentTileState != state) {
			Color color;
            switch (state)
            {
                case Tile.TileState.Available:
                    color = new Color(0.5f, 1.0f, 0.5f);
                    break;
                case Tile.TileState.Highlighted:
                    color = new Color(0.5f, 0.5f, 1.0f);
                    break;
                case Tile.TileState.None:
                    color = new Color(1.0f, 1.0f, 1.0f);
                    break;
                case Tile.TileState.Selected:
                    color = new Color(1.0f, 1.0f, 0.5f);
                    break;
                case Tile.TileState.UnAvailable:
                    color = new Color(1.0f, 0.5f, 0.5f);
                    break;
                default:
                    color = new Color(1.0f, 0.0f, 1.0f);
                    break;
            }
			for (int i = 0; i < transform.childCount; i++) {
				// For a flag carrier, children without a SpriteRenderer are tinted through their
				// Renderer; every other child needs a SpriteRenderer. Reading material gives each
				// renderer its own material instance.
				if (c_IsCarryingFlag && !transform.GetChild(i).GetComponent<SpriteRenderer>()) {
					transform.GetChild(i).GetComponent<Renderer>().material.color = color;
				} else {
					transform.GetChild(i).GetComponent<SpriteRenderer>().material.color = color;
				}
			}
			c_CurrentTileState = state;
		}
	}

	public void UpdateMaterial() {
		Vector3 newLocalScale = transform.localScale;
		// Opponent cards get a factor of -1 for both x scale and shield. The factor multiplies the
		// current scale, so each call on an opponent card flips it again.
		float directionScale = c_PlayerID == GameLogic.c_PlayerID ? 1 : -1;
		newLocalScale.x *= directionScale;
		GetComponentInChildren<Shield>().ScaleAppropriately(directionScale);
		transform.localScale = newLocalScale;
	}
	#endregion
    #region EVENTS

    private void SwitchTurns()
	{
		// The card's owner, when it is their turn, sees the card and spends one turn of
		// c_MoveTimeOut: 2 becomes 1, and 0 stays 0. All other cards are hidden.
		if (GameLogic.c_PlayerIDForTurn == c_PlayerID)
		{
			// its our players card info
			SetNewCardState(CardState.Visible);
			c_MoveTimeOut = c_MoveTimeOut > 0 ? c_MoveTimeOut-1 : 0;
		}
		else
		{
			// opponent card info
			SetNewCardState(CardState.Invisible);
		}
		// After placement, with the game camera inactive, leaving drag mode selects the ground
		// floor. The target then drops by the 0.3 lift before the card turns back to zero
		// rotation.
		if(GameLogic.c_IsPlacementOver && !GameLogic.c_GameCamera.gameObject.activeSelf)
		{
			c_IsDragging = false;
			c_MoveDestination.y -= (c_YMinimal[1] - c_YMinimal[0]);
			MoveTo(c_MoveDestination);

			RotateCard(false);
		}
	}
    #endregion
}
