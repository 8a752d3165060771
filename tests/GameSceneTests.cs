/*
 * Starts matches through the main menu and the environment select, then checks the GameScene: its
 * look per environment, the tile grid built from GameLogic.c_StandardMap, the order of turns, the
 * rules for placing, the HUD, the options, and the moving scenery and camera. Board is the entry
 * point; its optional deck replaces GameLogic.c_StandardDeck after the Game constructor restores
 * it, so the deck 1, 0, 0, 0, 0 gives each side one rank 1 unit to place. TileName and At address
 * tiles, and both rely on Grid's child index being column * 5 + row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class GameSceneTests
{
    /// <summary>
    /// Position 0, 1 and 2 match EnvironmentType values 0, 1 and 2, as the look test asserts.
    /// </summary>
    static readonly string[] c_Environments = { "Default", "Jungle", "Winter" };

    // GameScene in an environment, from the start command; each side places the units of this deck.
    public static Game Board(string environment = "Default", params int[] deck)
    {
        Game l_Game = new Game("MainMenu");
        if (deck.Length > 0)
            GameLogic.c_StandardDeck = deck;
        return l_Game.Do("click StartButton", "click " + environment + "Button", "wait 1");
    }

    // Tile (i, j), counted from the side of the player on turn: column 0 is that player's back row.
    static string TileName(int i, int j) => "TilePF(Clone) " + ((GameLogic.c_PlayerIDForTurn == GameLogic.c_OpponentID ? 7 - i : i) * 5 + j);

    /// <summary>
    /// Parses the number after the space, so TilePF(Clone) 35 gives Grid's child 35.
    /// </summary>
    static T At<T>(string tile) where T : Component => GameObject.Find("Grid").transform.GetChild(int.Parse(tile.Split(' ')[1])).GetComponent<T>();

    /// <summary>
    /// The spawner's first child shows how many units of that rank are left.
    /// </summary>
    static string Count(int rank) => Game.Find("CardSpawner" + rank).GetChild(0).GetComponent<Text>().text;

    static Color TurnBoardColour(bool player) => Game.Find(player ? "PlayerTurnBoard" : "OpponentTurnBoard").GetComponent<Renderer>().sharedMaterial.color;

    [Fact]
    public void EachEnvironmentGivesTheSceneItsLook()
    {
        for (int l_Type = 0; l_Type < 3; l_Type++)
        {
            Board(c_Environments[l_Type]);
            Color l_Colour = GameLogic.c_EnvironmentTypeColors[l_Type];
            Assert.Equal((GameLogic.EnvironmentType)l_Type, GameLogic.c_EnvironmentType);
            foreach (MonoBehaviour l_Camera in new MonoBehaviour[] { GameLogic.c_GameCamera, GameLogic.c_PlacingCamera })
            {
                Assert.Equal(l_Colour, l_Camera.GetComponent<Camera>().backgroundColor);
                // Exactly one lookup may stay enabled per camera, and its texture is named after
                // the environment plus LUT.
                Assert.Equal(c_Environments[l_Type] + "LUT", Assert.Single(l_Camera.GetComponents<ColorCorrectionLookup>(), l_Lookup => l_Lookup.enabled).basedOnTempTex);
            }
            Assert.Equal(l_Colour, Game.Find("CastleFloor").GetComponent<Renderer>().sharedMaterial.color);
            // Snow appears only for Winter (type 2) and BackgroundLayer only for Jungle (type 1).
            Assert.Equal((l_Type == 2, l_Type == 1), (GameObject.Find("Snow") != null, GameObject.Find("BackgroundLayer") != null));
        }
    }

    [Fact]
    public void GridBuildsTheStandardMapFromTheEnvironmentsTileAssets()
    {
        Board("Jungle");
        Transform l_Grid = Game.Find("Grid");
        // 8 columns by 5 rows give 40 tiles.
        Assert.Equal(40, l_Grid.childCount);
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 5; j++)
            {
                int l_Index = GameLogic.c_StandardMap[i, j];
                // Codes below 10 are ground, 10 and 11 mountains, 12 and up water: 11 gives
                // Mountain1 and 13 gives Water1.
                string l_Asset = l_Index < 10 ? "Ground" + l_Index : l_Index < 12 ? "Mountain" + (l_Index - 10) : "Water" + (l_Index - 12);
                Tile l_Tile = l_Grid.GetChild(i * 5 + j).GetComponent<Tile>();
                // The grid is centred on the origin: tile (0, 0) sits at (-3.5, 0, -2) and tile
                // (7, 4) at (3.5, 0, 2).
                Assert.Equal(new Vector3(i - 3.5f, 0, j - 2), l_Tile.transform.position);
                Assert.Same(Resources.Load("Prefabs/TileAssets/Jungle/" + l_Asset), l_Tile.c_TileType.c_TileAsset);
                // The area type's name prefixes the asset name, e.g. Water for Water1.
                Assert.StartsWith(l_Tile.c_TileType.c_AreaType.ToString(), l_Asset);
                Assert.Contains(l_Tile.transform.Cast<Transform>(), l_Child => l_Child.name == l_Asset + "(Clone)");
            }
    }

    [Fact]
    public void TurnsGoFromPlacementToPlacementToSelection()
    {
        // With one unit per side, the first EndTurn and 120 waits lead to a first player, either 1
        // or 2.
        Game l_Game = Board("Default", 1, 0, 0, 0, 0).Do("click EndTurnButton", "wait 120");
        int l_First = GameLogic.c_PlayerIDForTurn;
        Assert.Contains(l_First, new[] { 1, 2 });
        Assert.Equal((GameLogic.GameState.PlacementTurn, 1), (GameLogic.c_GameState, GameLogic.c_AmountOfUnitsLeftToPlace));
        Assert.Null(GameObject.Find("GameCamera"));
        // During placement PlacingCamera is the main camera and the Canvas renders through it.
        Assert.Same(Camera.main, Game.Find("Canvas").GetComponent<Canvas>().worldCamera);
        Assert.Equal("PlacingCamera", Camera.main.name);

        // Ending a placement turn with a unit still to place keeps the same player on turn.
        l_Game.Do("click EndTurnButton");
        Assert.Equal(l_First, GameLogic.c_PlayerIDForTurn);

        l_Game.Do("click CardSpawner1", "click " + TileName(0, 0), "click", "click EndTurnButton");
        // Once the only unit is placed, EndTurn leaves no player on turn until the next EndTurn.
        Assert.Equal((0, GameLogic.GameState.NoTurn), (GameLogic.c_PlayerIDForTurn, GameLogic.c_GameState));
        Assert.Equal("Shield", Assert.Single(Game.Find("CardRank1PF(Clone)").Cast<Transform>(), l_Child => l_Child.gameObject.activeSelf).name);

        l_Game.Do("click EndTurnButton");
        // 3 - l_First is the other player: 1 gives 2 and 2 gives 1.
        Assert.Equal((3 - l_First, 1), (GameLogic.c_PlayerIDForTurn, GameLogic.c_AmountOfUnitsLeftToPlace));
        // The other player's unit is not picked up.
        l_Game.Do("click " + TileName(7, 0));
        // Seen from the second player, TileName(7, 0) is the tile the first player filled, so its
        // unit keeps l_First's id and none is picked up.
        Assert.Equal((l_First, GameLogic.GameState.PlacementTurn), (At<Tile>(TileName(7, 0)).c_Unit.c_PlayerID, GameLogic.c_GameState));
        l_Game.Do("click CardSpawner1", "click " + TileName(0, 0), "click", "click EndTurnButton", "click EndTurnButton", "wait 120");
        Assert.Equal((l_First, GameLogic.GameState.SelectionTurn), (GameLogic.c_PlayerIDForTurn, GameLogic.c_GameState));
        // Once both sides have placed, the first player opens the selection turn with one action,
        // move and attack point.
        Assert.Equal((1, 1, 1), (GameLogic.c_CurrentActionPoints, GameLogic.c_CurrentMovePoints, GameLogic.c_CurrentAttackPoints));
        Assert.Equal("GameCamera", Camera.main.name);
        Assert.Same(Camera.main, Game.Find("Canvas").GetComponent<Canvas>().worldCamera);
    }

    [Fact]
    public void PlacingPutsAUnitOnlyOnAFreeGroundTileOfOnesOwnColumns()
    {
        Game l_Game = Board().Do("click EndTurnButton", "click CardSpawner3");
        // Picking a card dims its spawner to alpha 0.5 and marks free tiles of one's own as
        // Available.
        Assert.Equal(0.5f, Game.Find("CardSpawner3").GetComponent<Image>().color.a);
        Assert.Equal(Tile.TileState.Available, At<Tile>(TileName(0, 0)).c_CurrentState);

        // Only the first click places: (1, 1) is then taken, and columns 3 and 6 are not the
        // player's.
        l_Game.Do("click " + TileName(1, 1), "click " + TileName(1, 1), "click " + TileName(3, 1), "click " + TileName(6, 1));
        // The default deck holds one rank 3 unit among 11, so placing it leaves 0 and 10.
        Assert.Equal(("0", 10), (Count(3), GameLogic.c_AmountOfUnitsLeftToPlace));
        Assert.Equal(3, At<Tile>(TileName(1, 1)).c_Unit.c_CardType.c_Rank);
        Assert.Null(At<Tile>(TileName(3, 1)).c_Unit);

        // With none left of a rank, its spawner gives no card; the card in hand places nothing more.
        l_Game.Do("click CardSpawner3", "click " + TileName(1, 2));
        Assert.Null(At<Tile>(TileName(1, 2)).c_Unit);

        // Picked up again, a unit counts back.
        l_Game.Do("click", "click " + TileName(1, 1));
        // After the bare click, clicking the placed unit lifts it back into the hand, restoring
        // both counts.
        Assert.Equal(("1", 11, GameLogic.GameState.PlacingUnit), (Count(3), GameLogic.c_AmountOfUnitsLeftToPlace, GameLogic.c_GameState));
        Assert.Null(At<Tile>(TileName(1, 1)).c_Unit);

        // Clicking over no object drops the card in hand.
        l_Game.Do("click");
        Assert.Equal((GameLogic.GameState.PlacementTurn, 1f), (GameLogic.c_GameState, Game.Find("CardSpawner3").GetComponent<Image>().color.a));
        Assert.Null(GameObject.Find("CardRank3PF(Clone)"));

        // Mountain ground in one's own columns takes no unit.
        int[,] l_Map = (int[,])GameLogic.c_StandardMap.Clone();
        try
        {
            // Both back corners get code 10, a mountain, so whichever player goes first finds one
            // at TileName(0, 0).
            GameLogic.c_StandardMap[0, 0] = GameLogic.c_StandardMap[7, 0] = 10;
            Board().Do("click EndTurnButton", "click CardSpawner1", "click " + TileName(0, 0));
            Assert.Equal(TileType.AreaType.Mountain, At<Tile>(TileName(0, 0)).c_TileType.c_AreaType);
            // The rank 1 count staying at 3 shows nothing was placed.
            Assert.Equal("3", Count(1));
            Assert.Null(At<Tile>(TileName(0, 0)).c_Unit);
        }
        finally
        {
            GameLogic.c_StandardMap = l_Map;
        }
    }

    [Fact]
    public void HudShowsTheHeroesPointsAndWhoseTurnItIs()
    {
        Game l_Game = Board("Default", 1, 0, 0, 0, 0);
        Assert.Equal(("Mage", "King"), (Game.Find("PlayerName").GetComponent<Text>().text, Game.Find("OpponentName").GetComponent<Text>().text));
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), TurnBoardColour(true));

        l_Game.Do("click EndTurnButton");
        // l_Mage tells whether the Mage side is on turn; that side's board turns green and the
        // other red.
        bool l_Mage = GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID;
        Assert.Equal((new Color(0.5f, 1, 0.5f), new Color(1, 0.5f, 0.5f)), (TurnBoardColour(l_Mage), TurnBoardColour(!l_Mage)));

        for (int l_Turn = 0; l_Turn < 2; l_Turn++)
            l_Game.Do("click CardSpawner1", "click " + TileName(0, 0), "click", "click EndTurnButton", "click EndTurnButton");
        Text l_Points = Game.Find("ActionPoints").GetComponent<Text>();
        Assert.Equal("ACP: 1", l_Points.text);
        // The points text starts tinted and has faded to white after 120 waits.
        Assert.NotEqual(Color.white, l_Points.color);
        l_Game.Do("wait 120");
        Assert.Equal(Color.white, l_Points.color);
        Assert.Equal("ABP: 0", Game.Find("PlayerAbilityPoints").GetComponent<Text>().text);
    }

    [Fact]
    public void OptionsShowMuteAndQuit()
    {
        Game l_Game = Board().Do("click OptionsButton");
        l_Game.Do("click MuteButton");
        // Mute drops the background music to 0; a second press restores 0.5.
        Assert.Equal(0, SoundManager.instance.BgmAudio.volume);
        l_Game.Do("click MuteButton");
        Assert.Equal(0.5f, SoundManager.instance.BgmAudio.volume);
        l_Game.Do("click OptionsButton");
        // A second OptionsButton press hides both buttons, and GameObject.Find returns null for
        // inactive objects.
        Assert.Equal((null, null), (GameObject.Find("MuteButton"), GameObject.Find("QuitButton")));

        l_Game.Do("click OptionsButton", "click EndTurnButton", "click QuitButton");
        Assert.EndsWith("scene MainMenu\n", l_Game.Output);
        // Quitting during placement leaves no player on turn and no game camera held.
        Assert.Equal((0, null), (GameLogic.c_PlayerIDForTurn, GameLogic.c_GameCamera));
    }

    [Fact]
    public void WindTrailsComeAndGoWaterScrollsAndTheCameraFollowsADrag()
    {
        Game l_Game = Board().Do("wait 60");
        GameObject l_Trail = GameObject.Find("WindTrail(Clone)");
        Vector3 l_Offset = l_Trail.transform.position - Game.Find("WindTrailZone").position;
        // A trail spawns within 6, 1 and 4 units of the zone's position on x, y and z.
        Assert.True(Mathf.Abs(l_Offset.x) <= 6 && Mathf.Abs(l_Offset.y) <= 1 && Mathf.Abs(l_Offset.z) <= 4);
        l_Game.Do("wait 150");
        // Unity's == counts a destroyed object as null, which Assert.Null would not, so this shows
        // the first trail is gone while another has spawned.
        Assert.True(l_Trail == null);
        Assert.NotNull(GameObject.Find("WindTrail(Clone)"));
        Assert.NotEqual(0, Game.Find("Water").GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x);

        // The camera stands at x 0 when the drag starts.
        l_Game.Do("mouse 512 300", "press", "mouse 600 300", "wait 120");
        float l_X = Game.Find("GameCamera").position.x;
        // An 88 pixel drag to the right moves the camera only part way.
        Assert.InRange(l_X, 0.5f, 3.9f);
        l_Game.Do("mouse 1000 300", "wait 120", "release", "mouse 0 300", "wait 60");
        // Dragging further leaves it at x 4, and moving the mouse after release doesn't bring it
        // back.
        Assert.Equal(4, Game.Find("GameCamera").position.x);
    }

    [Fact]
    public void SwitchButtonOpensTheDeckBuildSceneAndTheNextGameStartsAnew()
    {
        Game l_Game = Board("Default", 1, 0, 0, 0, 0).Do("click EndTurnButton", "click SwitchButton");
        Assert.EndsWith("scene DeckBuildScene\n", l_Game.Output);

        // Returning to GameScene must start a fresh match that runs through placement to
        // selection.
        l_Game.Do("click SwitchButton", "wait 1", "click EndTurnButton");
        for (int l_Turn = 0; l_Turn < 2; l_Turn++)
            l_Game.Do("click CardSpawner1", "click " + TileName(0, 0), "click", "click EndTurnButton", "click EndTurnButton");
        Assert.DoesNotContain("exception", l_Game.Output);
        Assert.Equal(GameLogic.GameState.SelectionTurn, GameLogic.c_GameState);
        // Each side's rank 1 unit sits on its own back corner.
        Assert.Equal((1, 1), (At<Tile>(TileName(0, 0)).c_Unit.c_CardType.c_Rank, At<Tile>(TileName(7, 0)).c_Unit.c_CardType.c_Rank));
    }
}
