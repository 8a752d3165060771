/*
 * Holds the game's shared state as static fields that the UI and game scripts read and write
 * directly: whose turn it is, the current game state, point counters, decks, the default map and
 * the loaded tile and card assets. BuildUpLogic fills the tile asset tables and card materials for
 * the chosen environment and tints both cameras. Because of that, c_GameCamera, c_PlacingCamera
 * and c_EnvironmentType must be set before it runs. ResetGame puts the fields back to their
 * starting values and clears the camera and flag references, so those must be assigned again
 * before BuildUpLogic is called after a reset.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameLogic
{
    public static bool c_DB_PlayerTurn_1;
    public static bool c_DB_PlayerTurn_2;
    public static bool c_DB_IsConfirmScreenActive;
    public static bool c_IsClickingTarget;
    public static bool c_IsDraggingScreen;
    public static bool c_IsOpponentFlagAtBase = true;
    public static bool c_IsPlacementOver = false;
    public static bool c_IsPlayerFlagAtBase = true;
    public static int c_CurrentActionPoints;
    public static int c_CurrentAttackPoints;
    public static int c_CurrentMovePoints;
    public static int c_CurrentRankBoost;
    public static int c_CurrentSelectedRankToSpawn;
    /// <summary>
    /// A value of 0 means no side has the turn; otherwise it holds c_PlayerID or c_OpponentID, as
    /// EndTurnButton sets it.
    /// </summary>
    public static int c_PlayerIDForTurn;
    public static int c_WinningPlayerID;
    public static CameraControl c_GameCamera;
    public static Flag c_OpponentFlag;
    public static Flag c_PlayerFlag;
    /// <summary>
    /// Filled by BuildUpLogic with one prefab per slot; slot i lines up with c_AreaTypeForIndex[i].
    /// </summary>
    public static GameObject[] c_TileAssets = new GameObject[17];
    public enum GameState { AttackingUnit = 0, EndGame = 1, EndTurn = 2, MovingUnit = 3, NoTurn = 4, PlacementTurn = 5, PlacingUnit = 6, SelectingUnit = 7, SelectionTurn = 8, ShowingResults = 9 };
    public static GameState c_GameState;
    public static int c_AmountOfTilesHorizontal = 8;
    public static int c_AmountOfTilesVertical = 5;
    public static int c_AmountOfUnitsLeftToPlace = 0;
    //Default starting money.
    public static int c_DB_PlayerMoney_1 = 300;
    public static int c_DB_PlayerMoney_2 = 300;
    public static int c_OpponentID = 2;
    public static int c_OpponentAbilityPoints = 0;
    public static int c_PlayerAbilityPoints = 0;
    public static int c_PlayerID = 1;
    //Amount of cards per rank for the default deck
    public static int[] c_StandardDeck = new int[] { 3, 3, 1, 1, 3 };
    //Tile asset index for every field of the default map.
    public static int[,] c_StandardMap = new int[,]
    {
        { 4, 6, 5, 9, 2 },
        { 9, 1, 2, 9, 7 },
        { 7, 3, 4, 6, 5 },
        { 3, 13, 12, 4, 2 },
        { 6, 2, 11, 10, 6 },
        { 7, 4, 2, 7, 5 },
        { 2, 9, 6, 0, 9 },
        { 5, 9, 4, 2, 3 },
    };
    public static List<int> c_DeckPlayer_1 = new List<int>();
    public static List<int> c_DeckPlayer_2 = new List<int>();
    public static List<int> Bought_cards = new List<int>();
    public static List<int> Bought_cards2 = new List<int>();
    //Materials for tiles and card materials
    public static Material[] c_TileMaterials = new Material[1];
    /// <summary>
    /// Slot i receives the material loaded from "Materials/CardRank" + (i + 1), so slots 0 to 4
    /// hold ranks 1 to 5.
    /// </summary>
    public static Material[] c_CardMaterials = new Material[5];
    public static PlacingCameraControl c_PlacingCamera;
    public static TileType.AreaType[] c_AreaTypeForIndex = new TileType.AreaType[17];
    public enum EnvironmentType { Default = 0, Jungle = 1, Winter = 2 };
    /// <summary>
    /// Only some ranks are named; None = 0 marks that no card spawner is selected.
    /// </summary>
    public enum Rank { None = 0, Spy = 1, Dragon = 5, Flag = 6 };
    public static EnvironmentType c_EnvironmentType = EnvironmentType.Default;
    /// <summary>
    /// Indexed by (int)EnvironmentType, so the entries must stay in the enum's order.
    /// </summary>
    public static Color[] c_EnvironmentTypeColors = new Color[] 
    {
        new Color(1.0f * 247.0f / 255.0f, 1.0f * 169.0f / 255.0f, 1.0f * 151.0f / 255.0f),
        new Color(1.0f * 97.0f / 255.0f, 1.0f * 158.0f / 255.0f, 1.0f * 68.0f / 255.0f),
        new Color(1.0f * 253.0f / 255.0f, 1.0f * 241.0f / 255.0f, 1.0f * 250.0f / 255.0f)
    };

    /// <summary>
    /// For each area name in turn, loads numbered prefabs starting at 0 until one is missing, and
    /// writes them to consecutive slots. For example, if Forest has three prefabs they take slots 0
    /// to 2, and Ground starts at slot 3.
    /// </summary>
    public static void BuildUpLogic()
    {
        string[] l_AreaNames = new string[]{"Forest", "Ground", "Mountain", "Water"};
        string[] l_EnvironmentNames = new string[]{"Default", "Jungle", "Winter"};
        c_TileMaterials[0] = Resources.Load("Materials/Default") as Material;
        //Build a List of all the prefab tiles and their Area types.
        int l_Index = 0;
        for(int i = 0; i < l_AreaNames.Length; ++i)
        {
            int l_AssetNumber = 0;
            // Jungle with Water gives "Prefabs/TileAssets/Jungle/Water", to which the asset number
            // is appended.
            string l_Path = "Prefabs/TileAssets/" + l_EnvironmentNames[(int)c_EnvironmentType] + "/" + l_AreaNames[i];
            GameObject l_TileAsset = Resources.Load(l_Path + "0") as GameObject;
            while(l_TileAsset != null)
            {
                c_TileAssets[l_Index] = l_TileAsset;
                // The area type is the position of the name in l_AreaNames, cast to the enum.
                c_AreaTypeForIndex[l_Index] = (TileType.AreaType)i;
                l_AssetNumber += 1;
                l_TileAsset = Resources.Load(l_Path + l_AssetNumber) as GameObject;
                l_Index += 1;
            }
        }
        //Set the background color of the environment
        c_GameCamera.GetComponent<Camera>().backgroundColor = c_EnvironmentTypeColors[(int)c_EnvironmentType];
        c_PlacingCamera.GetComponent<Camera>().backgroundColor = c_EnvironmentTypeColors[(int)c_EnvironmentType];

        for(int i = 0; i < c_CardMaterials.Length; ++i)
            c_CardMaterials[i] = Resources.Load("Materials/CardRank" + (i + 1)) as Material;
    }

    /// <summary>
    /// Per axis, when the distance is beyond ±180 degrees, shifts the destination by 360 so that
    /// moving toward it goes the short way round. For example, a distance of 270 with a destination
    /// of 300 gives -60. Axes whose distance is within ±180 keep their destination unchanged.
    /// </summary>
    public static Vector3 CalculateShortestRotation(Vector3 distance, Vector3 destination)
    {
        float[] l_NewDestination = new float[]{destination.x, destination.y, destination.z};
        for(int i = 0; i < 3; ++i)
        {
            if(distance[i] > 180.0f)
                l_NewDestination[i] = destination[i] - 360.0f;
            else if(distance[i] < -180.0f)
                l_NewDestination[i] = destination[i] + 360.0f;
        }
        return new Vector3(l_NewDestination[0], l_NewDestination[1], l_NewDestination[2]);
    }

    /// <summary>
    /// Rebuilds the lists and asset arrays as new, empty objects rather than clearing them. It
    /// leaves c_GameState and the deck, map and color tables unchanged.
    /// </summary>
    public static void ResetGame()
    {
        c_DB_PlayerTurn_1 = false;
        c_DB_PlayerTurn_2 = false;
        c_DB_IsConfirmScreenActive = false;
        c_IsClickingTarget = false;
        c_IsDraggingScreen = false;
        c_IsOpponentFlagAtBase = true;
        c_IsPlacementOver = false;
        c_IsPlayerFlagAtBase = true;
        c_GameCamera = null;
        c_EnvironmentType = EnvironmentType.Default;
        c_OpponentFlag = null;
        c_PlayerFlag = null;
        c_TileAssets = new GameObject[17];
        c_AmountOfTilesHorizontal = 8;
        c_AmountOfTilesVertical = 5;
        c_AmountOfUnitsLeftToPlace = 0;
        c_CurrentActionPoints = 0;
        c_CurrentAttackPoints = 0;
        c_CurrentMovePoints = 0;
        c_CurrentRankBoost = 0;
        c_CurrentSelectedRankToSpawn = (int)Rank.None;
        c_DB_PlayerMoney_1 = 300; 
        c_DB_PlayerMoney_2 = 300; 
        c_OpponentID = 2;
        c_OpponentAbilityPoints = 0;
        c_PlayerAbilityPoints = 0;
        c_PlayerID = 1;
        c_PlayerIDForTurn = 0;
        c_WinningPlayerID = 0;
        c_DeckPlayer_1 = new List<int>();
        c_DeckPlayer_2 = new List<int>();
        Bought_cards = new List<int>();
        Bought_cards2 = new List<int>();
        c_TileMaterials = new Material[1];
        c_CardMaterials = new Material[5];
        c_PlacingCamera = null;
        c_AreaTypeForIndex = new TileType.AreaType[17];
    }

    //USEFUL FUNCTIONS
    public static float SmoothStepForDistance(float totalDistance, float currentDistance, float timeInSeconds, float smoothness = 3, float minOffset = -0.0025f, float maxOffset = 0.0025f)
    {
        // Returns this frame's step toward the total. When the remainder lies inside the offset
        // band, it returns the whole remainder so that the caller lands exactly on the target.
        // Otherwise it returns remainder * smoothness / (timeInSeconds / deltaTime). For a
        // remainder of 1 with smoothness 3, a time of 0.5 and a deltaTime of 0.02, that is 1 * 3 /
        // 25 = 0.12, so steps shrink as the gap closes.
        float l_DifferenceFromRealValue = totalDistance - currentDistance;
        if(l_DifferenceFromRealValue < maxOffset && l_DifferenceFromRealValue > minOffset)
            return totalDistance - currentDistance;
        
        return ((totalDistance - currentDistance) * smoothness) / (timeInSeconds / Time.deltaTime);
    }
}
