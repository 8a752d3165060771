// What Unity's scene and prefab files would hold: each scene's objects, built in code, and the resources (blank placeholders for art).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene's objects and registers the resources the scripts load by path, so the paths
/// and object names here must match the strings the scripts look up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The builders are passed in here, not run, so each scene's objects are made only when
        // Player builds that scene.
        Player.AddScene("MainMenu", BuildMainMenu);
        Player.AddScene("EnvironMentSelect", BuildEnvironmentSelect);
        Player.AddScene("DeckBuildOptions", BuildDeckBuildOptions);
        Player.AddScene("DeckBuildScene", BuildDeckBuildScene);
        Player.AddScene("GameScene", BuildGameScene);
        Player.AddScene("TestScene", BuildTestScene);

        // Each path matches the one BuildDeckBuildScene loads for a card's image, for example
        // UnitProfiles/Miner_Idle0001.
        foreach (string l_Unit in c_Units)
            Player.AddResource("UnitProfiles/" + l_Unit + "_Idle0001", new Sprite { name = l_Unit + "_Idle0001" });
        BuildConfirm();
        RegisterGameResources();
    }

    /* --- Helpers --- */
    // A UI object: its position is in screen pixels.
    static GameObject UI(string name, float x, float y, GameObject parent = null)
    {
        // The position is set before SetParent, and SetParent keeps the world position by default.
        // So x and y stay screen pixels rather than offsets from the parent.
        GameObject l_Object = new GameObject(name, typeof(RectTransform));
        l_Object.transform.position = new Vector3(x, y, 0);
        if (parent != null)
            l_Object.transform.SetParent(parent.transform);
        return l_Object;
    }

    static GameObject Button(string name, float x, float y, UnityAction onClick, GameObject parent = null)
    {
        GameObject l_Button = UI(name, x, y, parent);
        l_Button.AddComponent<Button>().onClick.AddListener(onClick);
        return l_Button;
    }

    static void SwitchButton(float x, float y, bool isGameScene, GameObject parent)
    {
        UglySwitchButton l_Switch = UI("SwitchButton", x, y, parent).AddComponent<UglySwitchButton>();
        l_Switch.c_IsGameScene = isGameScene;
        l_Switch.gameObject.AddComponent<Button>().onClick.AddListener(l_Switch.Switch);
    }

    /* --- Scenes --- */
    static void BuildMainMenu()
    {
        GameObject l_Sound = new GameObject("SoundManager");
        SoundManager l_SoundManager = l_Sound.AddComponent<SoundManager>();
        l_SoundManager.Bgm = new AudioClip { name = "Bgm" };
        l_SoundManager.BgmAudio = l_Sound.AddComponent<AudioSource>();

        MainMenu l_MainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
        Button("StartButton", 512, 420, l_MainMenu.StartGame);
        Button("DeckBuilderButton", 512, 340, l_MainMenu.OpenDeckBuilder);
    }

    static void BuildEnvironmentSelect()
    {
        string[] l_Names = { "DefaultButton", "JungleButton", "WinterButton" };
        // Casting i ties this order to EnvironmentType: button i starts environment i, the same
        // order CameraControl uses to index its names. The buttons sit at x 256, 512 and 768.
        for (int i = 0; i < l_Names.Length; i++)
        {
            GameObject l_Button = UI(l_Names[i], 256 + i * 256, 384);
            EnvironmentButton l_Environment = l_Button.AddComponent<EnvironmentButton>();
            l_Environment.c_EnvironmentType = (GameLogic.EnvironmentType)i;
            l_Button.AddComponent<Button>().onClick.AddListener(l_Environment.StartGame);
        }
    }

    static void BuildDeckBuildOptions()
    {
        DeckBuildOptions l_Options = new GameObject("DeckBuildOptions").AddComponent<DeckBuildOptions>();
        Button("Player1Button", 384, 420, l_Options.EditPlayer_1);
        Button("Player2Button", 640, 420, l_Options.EditPlayer_2);
        Button("BackButton", 512, 200, l_Options.OpenMainMenu);
    }

    static readonly string[] c_Units = { "Thief", "Miner", "Lieutenant", "Colonel", "Marshal" };

    static GameObject Dropzone(string name, string tag, int rank, int limit, float x, float y, GameObject parent)
    {
        GameObject l_Slot = UI(name, x, y, parent);
        // The tag and Dropzone_type hold the same string, and ConfirmTeam picks out team slots by
        // the tag.
        l_Slot.tag = tag;
        Dropzone l_Dropzone = l_Slot.AddComponent<Dropzone>();
        l_Dropzone.Dropzone_rank = rank;
        l_Dropzone.Dropzone_limit = limit;
        l_Dropzone.Dropzone_type = tag;
        return l_Slot;
    }

    // The shop's slots and cards; the card shop last, as it loads the cards that the store slots have ranked.
    static void BuildDeckBuildScene()
    {
        GameObject l_Canvas = UI("Canvas", 512, 384);
        l_Canvas.AddComponent<Canvas>();
        // Team and Shop share one spot. CardShop.Start moves Shop 800 away, and OpenShop and
        // OpenInventory swap which of the two is in view.
        GameObject l_Team = UI("Team", 512, 520, l_Canvas), l_Inventory = UI("Inventory", 512, 240, l_Canvas), l_Shop = UI("Shop", 512, 520, l_Canvas);
        string[] l_Slots = { "1", "2", "3", "4", "5", "trap" };
        // A full team takes all of the starting money (300, at 30 a card); no card goes to the trap slot.
        int[] l_TeamLimits = { 3, 3, 1, 1, 2, 0 };
        // Ranks run 1 to 6, with the trap slot as 6, the number LoadShop sends to the _trap slots.
        // Slots are 136 apart: x 172, 308, 444, 580, 716 and 852.
        for (int i = 0; i < l_Slots.Length; i++)
        {
            // ConfirmTeam requires every team slot to hold exactly its limit, so a saved team has
            // 10 cards and an empty trap slot.
            Dropzone("Slot_" + l_Slots[i], "Team", i + 1, l_TeamLimits[i], 172 + i * 136, 520, l_Team);
            Dropzone("InventorySlot_" + l_Slots[i], "Inventory", i + 1, 5, 172 + i * 136, 240, l_Inventory);
        }
        for (int i = 0; i < c_Units.Length; i++)
        {
            GameObject l_Store = Dropzone("StoreSlot_" + (i + 1), "Store", i + 1, 4, 172 + i * 136, 520, l_Shop);
            for (int j = 1; j <= 3; j++)
            {
                // Card IDs run 1 to 15, three per unit in c_Units order: Thief 1-3, Miner 4-6, up
                // to Marshal 13-15. LoadShop and SaveDeck keep cards by these IDs, so reordering
                // c_Units changes which unit a saved ID means.
                GameObject l_Card = UI(c_Units[i] + "_" + (i * 3 + j), 172 + i * 136, 520, l_Store);
                l_Card.tag = "Card";
                CardScript l_CardScript = l_Card.AddComponent<CardScript>();
                l_CardScript.Card_ID = i * 3 + j;
                l_CardScript.unit_Name = c_Units[i];
                l_Card.AddComponent<Draggable>();
                l_Card.AddComponent<Image>().sprite = Resources.Load<Sprite>("UnitProfiles/" + c_Units[i] + "_Idle0001");
                l_Card.AddComponent<CanvasRenderer>();
            }
        }
        UI("Money_text", 900, 720, l_Canvas).AddComponent<Text>();

        CardShop l_CardShop = UI("UserInterface", 512, 384, l_Canvas).AddComponent<CardShop>();
        // ShopButton and InventoryButton share one spot. CardShop keeps InventoryButton's starting
        // position as the place where whichever of the two is shown goes.
        Button("ShopButton", 900, 60, l_CardShop.OpenShop, l_Canvas);
        Button("InventoryButton", 900, 60, l_CardShop.OpenInventory, l_Canvas);
        Button("ConfirmTeamButton", 700, 60, l_CardShop.ConfirmTeam, l_Canvas);
        Button("SaveButton", 500, 60, l_CardShop.SaveDeck, l_Canvas);
        Button("CloseButton", 300, 60, l_CardShop.DestoryConfirmScreen, l_Canvas);
        SwitchButton(100, 60, false, l_Canvas);
    }

    // Prefabs/Confirm: the scripts find the panel by its name, as the copy's root is Confirm(Clone).
    static void BuildConfirm()
    {
        GameObject l_Root = UI("Confirm", 0, 0), l_Panel = UI("Confirm", 512, 384, l_Root);
        l_Panel.AddComponent<Image>();
        ConfirmScript l_ConfirmScript = l_Panel.AddComponent<ConfirmScript>();
        GameObject l_ButtonParent = UI("ButtonParent", 512, 300, l_Panel);
        UI("ConfirmButton", 440, 300, l_ButtonParent).AddComponent<Button>();
        Button("CancelButton", 584, 300, l_ConfirmScript.DestoryConfirmScreen, l_ButtonParent);
        UI("C.Unit_Image", 512, 440, l_Panel).AddComponent<Image>();
        UI("Price", 512, 360, l_Panel).AddComponent<Text>();
        // The root, not the panel, is what gets registered under Prefabs/Confirm.
        Player.AddResource("Prefabs/Confirm", l_Root);
    }

    static readonly string[] c_Environments = { "Default", "Jungle", "Winter" };

    // A world object at a position, with a blank material where it renders.
    static GameObject World(string name, float x, float y, float z, GameObject parent = null, params System.Type[] components)
    {
        // As in UI, the position is set before SetParent, so it stays in world units whatever the
        // parent.
        GameObject l_Object = new GameObject(name, components);
        l_Object.transform.position = new Vector3(x, y, z);
        if (parent != null)
            l_Object.transform.SetParent(parent.transform);
        foreach (Renderer l_Renderer in l_Object.GetComponents<Renderer>())
            l_Renderer.sharedMaterial = new Material { name = name };
        return l_Object;
    }

    static void RegisterGameResources()
    {
        GameObject l_Tile = World("TilePF", 0, 0, 0, null, typeof(Tile), typeof(Collider), typeof(Renderer));
        l_Tile.transform.localScale = new Vector3(1, 0.2f, 1);
        // TileState is parented after the tile is scaled. SetParent keeps its world y of 0.11 and
        // works out the local offset against that scale.
        World("TileState", 0, 0.11f, 0, l_Tile, typeof(Renderer));
        Player.AddResource("Prefabs/TilePF", l_Tile);

        Player.AddResource("Materials/Default", new Material { name = "Default" });
        // Each rank 1 to 5 gets a material and a card prefab under matching names, for example
        // Materials/CardRank3 and Prefabs/CardRank3PF.
        for (int l_Rank = 1; l_Rank <= 5; l_Rank++)
        {
            Player.AddResource("Materials/CardRank" + l_Rank, new Material { name = "CardRank" + l_Rank });
            GameObject l_Card = World("CardRank" + l_Rank + "PF", 0, 0.6f, 0, null, typeof(Card));
            Shield l_Shield = World("Shield", 0, 0.6f, 0, l_Card, typeof(SpriteRenderer)).AddComponent<Shield>();
            l_Shield.c_PlayerShield = new Sprite { name = "MageShield" };
            l_Shield.c_OpponentShield = new Sprite { name = "KingShield" };
            World("Unit", 0, 0.6f, 0, l_Card, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Rank" + l_Rank };
            Player.AddResource("Prefabs/CardRank" + l_Rank + "PF", l_Card);
        }

        // BuildUpLogic numbers the assets by area (Forest first, of which there is none), then by number.
        foreach (string l_Environment in c_Environments)
            foreach ((string l_Area, int l_Count) in new[] { ("Ground", 10), ("Mountain", 2), ("Water", 2) })
                for (int i = 0; i < l_Count; i++)
                    Player.AddResource("Prefabs/TileAssets/" + l_Environment + "/" + l_Area + i, new GameObject(l_Area + i));

        // BuildGameScene loads this by the path Prefabs/WindTrail for its WindTrailZone.
        GameObject l_WindTrail = World("WindTrail", 0, 0, 0, null, typeof(TrailRenderer), typeof(TrailColorLerp));
        Player.AddResource("Prefabs/WindTrail", l_WindTrail);
    }

    static void AddLookups(GameObject camera)
    {
        // One lookup per environment, named for example WinterLUT. CameraControl.Start turns off
        // each one whose name lacks the current environment's, leaving one on.
        foreach (string l_Environment in c_Environments)
            camera.AddComponent<ColorCorrectionLookup>().basedOnTempTex = l_Environment + "LUT";
    }

    // The cameras first: Grid.Start reads both.
    static void BuildGameScene()
    {
        // With the grid at z -14, Grid.Update's depth is -7.5 - (-14) = 6.5 for this camera and
        // -6.5 - (-14) = 7.5 for the placing camera.
        GameObject l_GameCamera = World("GameCamera", 0, 5, -7.5f, null, typeof(Camera));
        // Both cameras carry the MainCamera tag, and CameraControl projects drags through
        // Camera.main.
        l_GameCamera.tag = "MainCamera";
        l_GameCamera.transform.rotation = Quaternion.Euler(35, 0, 0);
        AddLookups(l_GameCamera);
        l_GameCamera.AddComponent<CameraControl>().c_SnowParticleEffects = World("Snow", 0, 5, 0);
        GameObject l_PlacingCamera = World("PlacingCamera", 0, 6.5f, -6.5f, null, typeof(Camera));
        l_PlacingCamera.tag = "MainCamera";
        l_PlacingCamera.transform.rotation = Quaternion.Euler(50, 0, 0);
        AddLookups(l_PlacingCamera);
        l_PlacingCamera.AddComponent<PlacingCameraControl>();

        // Grid.Update holds a card off the tiles at the depth of the camera's z less the grid's: the grid object stands behind the camera.
        Grid l_Grid = World("Grid", 0, 0, -14).AddComponent<Grid>();
        // Flags sit at x ±4.5 and heroes at ±5.5. Only the player side sets its flag, so the
        // opponent's keeps the false default.
        World("PlayerFlag", -4.5f, 0.5f, 0, null, typeof(Flag), typeof(Renderer)).GetComponent<Flag>().c_IsPlayerFlag = true;
        World("OpponentFlag", 4.5f, 0.5f, 0, null, typeof(Flag), typeof(Renderer));
        for (int l_Rank = 1; l_Rank <= 5; l_Rank++)
        {
            // The spawner for rank r sits at x r - 3, from -2 to 2 along z -3.5, with its Count
            // text 0.1 above it.
            GameObject l_Spawner = World("CardSpawner" + l_Rank, -3 + l_Rank, 0.2f, -3.5f, null, typeof(Image), typeof(Collider));
            l_Spawner.transform.localScale = new Vector3(0.8f, 0.1f, 0.8f);
            l_Spawner.AddComponent<CardSpawner>().c_RankToSpawn = l_Rank;
            World("Count", -3 + l_Rank, 0.3f, -3.5f, l_Spawner, typeof(Text));
        }
        EndTurnButton l_EndTurn = World("EndTurnButton", 3.5f, 0.2f, -3.5f, null, typeof(Image), typeof(Collider)).AddComponent<EndTurnButton>();
        // The same sprite is stored as c_BeginImage and shown first.
        l_EndTurn.c_BeginImage = l_EndTurn.GetComponent<Image>().sprite = new Sprite { name = "Begin" };
        l_EndTurn.c_EndImage = new Sprite { name = "End" };
        World("PlayerHero", -5.5f, 0.5f, 0, null, typeof(Collider)).AddComponent<Hero>().c_IsPlayerHero = true;
        World("OpponentHero", 5.5f, 0.5f, 0, null, typeof(Collider), typeof(Hero));
        World("PlayerTurnBoard", -5.5f, 0.5f, 2, null, typeof(Renderer), typeof(Collider)).AddComponent<TurnBoard>().c_IsPlayerBoard = true;
        World("OpponentTurnBoard", 5.5f, 0.5f, 2, null, typeof(Renderer), typeof(Collider), typeof(TurnBoard));
        World("CastleFloor", 0, -0.2f, 0, null, typeof(Renderer), typeof(CastleFloor)).transform.localScale = new Vector3(14, 0.1f, 8);
        World("BackgroundLayer", 0, 2, 8, null, typeof(BackgroundLayer));
        WindTrailZone l_WindZone = World("WindTrailZone", 0, 3, 2).AddComponent<WindTrailZone>();
        l_WindZone.zoneSize = new Vector3(12, 2, 8);
        // Loaded by path, so Prefabs/WindTrail must already be registered when this scene is
        // built.
        l_WindZone.windZonePrefab = Resources.Load("Prefabs/WindTrail") as GameObject;
        l_WindZone.interval = 2;
        l_WindZone.lifeTime = 3;
        UVScrollTexture l_Water = World("Water", 0, -0.5f, 6, null, typeof(Renderer)).AddComponent<UVScrollTexture>();
        l_Water.direction = new Vector2(1, 0.5f);
        l_Water.speed = 0.1f;

        GameObject l_Canvas = UI("Canvas", 512, 384);
        l_Canvas.AddComponent<Canvas>().worldCamera = l_GameCamera.GetComponent<Camera>();
        l_Canvas.AddComponent<UIControl>();
        UI("ScreenText", 512, 600, l_Canvas).AddComponent<Text>();
        UI("PlayerAbilityPoints", 100, 700, l_Canvas).AddComponent<Text>().gameObject.AddComponent<HeroAbilityPoints>().c_IsPlayerHero = true;
        UI("OpponentAbilityPoints", 924, 700, l_Canvas).AddComponent<Text>().gameObject.AddComponent<HeroAbilityPoints>();
        UI("ActionPoints", 512, 700, l_Canvas).AddComponent<Text>().gameObject.AddComponent<HeroActionPoints>();
        UI("PlayerName", 100, 740, l_Canvas).AddComponent<Text>().gameObject.AddComponent<HeroName>().c_IsPlayerHero = true;
        UI("OpponentName", 924, 740, l_Canvas).AddComponent<Text>().gameObject.AddComponent<HeroName>();
        UIOptions l_Options = UI("OptionsButton", 980, 40, l_Canvas).AddComponent<UIOptions>();
        l_Options.gameObject.AddComponent<Button>().onClick.AddListener(l_Options.ShowOptions);
        l_Options.c_MuteButton = (RectTransform)Button("MuteButton", 980, 100, l_Options.Mute, l_Canvas).transform;
        // The quit option calls ForceQuit on this scene's grid.
        l_Options.c_QuitButton = (RectTransform)Button("QuitButton", 980, 160, l_Grid.ForceQuit, l_Canvas).transform;
        SwitchButton(40, 40, true, l_Canvas);
    }

    static void BuildTestScene()
    {
        GameObject l_Camera = new GameObject("Camera", typeof(Camera));
        l_Camera.tag = "MainCamera";
        l_Camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("TestObject", typeof(test), typeof(Collider));
    }
}
