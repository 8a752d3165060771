/*
 * Tells a click from a drag on an interactable collider: a press marks a target click, and leaving
 * the collider while the button is held turns the gesture into a screen drag.
 */
using UnityEngine;

public class Interactable : MonoBehaviour 
{
	bool IsCheckingDrags;

	/* --- Unity Methods --- */
	void OnMouseDown()
	{
		IsCheckingDrags = true;
		GameLogic.c_IsClickingTarget = true;
	}

	void OnMouseUp()
	{
		if (!IsCheckingDrags)
			GameLogic.c_IsDraggingScreen = false;

		IsCheckingDrags = false;
	}

	void OnMouseExit()
	{
		if (IsCheckingDrags)
		{
			IsCheckingDrags = false;

			GameLogic.c_IsDraggingScreen = true;		
			GameLogic.c_IsClickingTarget = false;
		}
	}
}
