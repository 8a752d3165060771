using UnityEngine;

public class TileType
{
    public AreaType c_AreaType;
    public int c_AssetIndex;
    public GameObject c_TileAsset;
    public Material c_Material;

    /// <summary>
    /// Builds the TileType using the given area and asset strings.
    /// </summary>
    public void BuildType()
    {
        // The material is always the first entry. c_AssetIndex must be valid for both the asset
        // and area arrays.
        c_Material = GameLogic.c_TileMaterials[0];
        c_TileAsset = GameLogic.c_TileAssets[c_AssetIndex];
        c_AreaType = GameLogic.c_AreaTypeForIndex[c_AssetIndex];
    }

    public enum AreaType
    {
        Forest, Ground, Mountain, Water
    }
}
