using UnityEngine;

/// <summary>
/// Tints the floor once, at start, by the castle environment type.
/// </summary>
public class CastleFloor : MonoBehaviour 
{
	/* --- Unity Methods --- */
	void Start() 
	{
		//Adjust floor color to castle environment type.
		transform.GetComponent<Renderer>().material.color = GameLogic.c_EnvironmentTypeColors[(int)GameLogic.c_EnvironmentType];
	}
	
	void Update() 
	{
		
	}
}
