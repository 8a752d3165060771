/*
 * Turns a card's rank into its material and the terrain areas it may enter, so c_Rank must be set
 * before BuildType runs.
 */
using UnityEngine;

public class CardType
{
	public int c_Rank;
	public Material c_Material;
	public bool[] c_IsAbleToMoveToArea = new bool[4];

	#region Custom methods

	public void BuildType()
	{
		// Ranks start at 1, so rank 1 uses material index 0.
		c_Material = GameLogic.c_CardMaterials[c_Rank-1];

		switch(c_Rank)
		{
			case (int)GameLogic.Rank.Spy:
				c_IsAbleToMoveToArea[(int)TileType.AreaType.Water] = true;				
				break;
			case (int)GameLogic.Rank.Dragon:
				c_IsAbleToMoveToArea[(int)TileType.AreaType.Forest] = true;				
				break;
		}

		c_IsAbleToMoveToArea[(int)TileType.AreaType.Mountain] = true;				
	}

	#endregion
}
