/*
 * Shows the player or opponent sprite depending on which player owns the shield, and hides it at
 * once. ScaleAppropriately mirrors its width.
 */
using UnityEngine;

public class Shield : MonoBehaviour 
{
	public Sprite c_PlayerShield;
	public Sprite c_OpponentShield;

	/* --- Unity Methods --- */
	void Start() 
	{
		
	}
	
	void Update() 
	{
		
	}

	#region Custom methods

	public void BuildShieldForPlayerID(int playerID)
	{
		SpriteRenderer rend = GetComponent<SpriteRenderer>();

		if (GameLogic.c_PlayerID == playerID)
			rend.sprite = c_PlayerShield;
		else
			rend.sprite = c_OpponentShield;

		gameObject.SetActive(false);
	}

	public void ScaleAppropriately(float scaleFactor)
	{
		Vector3 localScale = transform.localScale;

		// The absolute value and then the minus sign make the old sign irrelevant: a factor of 1
		// gives -0.5 whether x was 0.5 or -0.5.
		localScale.x = Mathf.Abs(localScale.x) * -scaleFactor;
		transform.localScale = localScale;
	}

	#endregion
}
