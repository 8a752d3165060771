/*
 * Registers itself in GameLogic as the player or opponent flag at Start and records its start
 * position as home. After MoveTo is called, each frame moves it a step toward the destination
 * until it arrives. A carrying unit can hold it as a child, and MoveBackToHome detaches it before
 * sending it home.
 */
using UnityEngine;

public class Flag : MonoBehaviour 
{
	public bool c_IsPlayerFlag;

	private bool c_IsMoving;
	private Vector3 c_HomePosition;
	private Vector3 c_MoveDestination;
	/// <summary>
	/// Set once per MoveTo, so Update can measure progress against the whole trip, not just the
	/// part that is left.
	/// </summary>
	private Vector3 c_TotalMoveDistance;

	/* --- Unity Methods --- */
	void Start ()
	{
		if (c_IsPlayerFlag)
			GameLogic.c_PlayerFlag = this;
		else
			GameLogic.c_OpponentFlag = this;

		c_HomePosition = transform.position;
	}
	
	void Update ()
	{
		if (c_IsMoving)
		{
			// For each axis, the total distance and the distance covered so far (total minus what
			// is left) go to SmoothStepForDistance with fixed tuning values. The result is this
			// frame's step.
			var l_PositionOffset = new Vector3(GameLogic.SmoothStepForDistance(c_TotalMoveDistance.x, c_TotalMoveDistance.x - (c_MoveDestination.x - transform.position.x), 0.8f, 3, -0.0025f, 0.0025f),
											   GameLogic.SmoothStepForDistance(c_TotalMoveDistance.y, c_TotalMoveDistance.y - (c_MoveDestination.y - transform.position.y), 0.8f, 3, -0.0025f, 0.0025f),
											   GameLogic.SmoothStepForDistance(c_TotalMoveDistance.z, c_TotalMoveDistance.z - (c_MoveDestination.z - transform.position.z), 0.8f, 3, -0.0025f, 0.0025f));
			                                                                                                                                      
			transform.position = new Vector3(transform.position.x + l_PositionOffset.x,
											 transform.position.y + l_PositionOffset.y,
											 transform.position.z + l_PositionOffset.z);
				
			// Unity's Vector3 equality allows a tiny difference, so a near-exact arrival still
			// ends the move and clears the target.
			if (c_MoveDestination == transform.position)
			{
				c_IsMoving = false;
				c_MoveDestination = Vector3.zero;
				c_TotalMoveDistance = Vector3.zero;
			}
		}
	}
	
	#region Custom methods
	
	public void MoveBackToHome()
	{
		transform.parent = null;
		// Detaching keeps the world position; the scale is set back to 1 because the flag was
		// scaled as a child of the carrying unit.
		transform.localScale = new Vector3(1, 1, 1);

		MoveTo(c_HomePosition);
	}
	
	public void MoveTo(Vector3 destination)
	{
		c_MoveDestination = destination;
		// Calling MoveTo during a move starts the trip again from the current position.
		c_TotalMoveDistance = new Vector3(c_MoveDestination.x - transform.position.x, c_MoveDestination.y - transform.position.y, c_MoveDestination.z - transform.position.z);
		c_IsMoving = true;
	}
		
	#endregion
}
