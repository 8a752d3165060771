// What Unity's scene and prefab files would hold: each scene's objects, built in code, and the resources (blank placeholders for art).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Player.AddScene("MainMenu", BuildMainMenu);
        Player.AddScene("EnvironMentSelect", BuildEnvironmentSelect);
        Player.AddScene("DeckBuildOptions", BuildDeckBuildOptions);
        Player.AddScene("DeckBuildScene", BuildDeckBuildScene);
        Player.AddScene("TestScene", BuildTestScene);

        foreach (string l_Unit in c_Units)
            Player.AddResource("UnitProfiles/" + l_Unit + "_Idle0001", new Sprite { name = l_Unit + "_Idle0001" });
        BuildConfirm();
    }

    /* --- Helpers --- */
    // A UI object: its position is in screen pixels.
    static GameObject UI(string name, float x, float y, GameObject parent = null)
    {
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
        GameObject l_Team = UI("Team", 512, 520, l_Canvas), l_Inventory = UI("Inventory", 512, 240, l_Canvas), l_Shop = UI("Shop", 512, 520, l_Canvas);
        string[] l_Slots = { "1", "2", "3", "4", "5", "trap" };
        int[] l_TeamLimits = { 3, 3, 1, 1, 3, 1 };
        for (int i = 0; i < l_Slots.Length; i++)
        {
            Dropzone("Slot_" + l_Slots[i], "Team", i + 1, l_TeamLimits[i], 172 + i * 136, 520, l_Team);
            Dropzone("InventorySlot_" + l_Slots[i], "Inventory", i + 1, 5, 172 + i * 136, 240, l_Inventory);
        }
        for (int i = 0; i < c_Units.Length; i++)
        {
            GameObject l_Store = Dropzone("StoreSlot_" + (i + 1), "Store", i + 1, 4, 172 + i * 136, 520, l_Shop);
            for (int j = 1; j <= 3; j++)
            {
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
        Button("ShopButton", 900, 60, l_CardShop.OpenShop, l_Canvas);
        Button("InventoryButton", 900, 60, l_CardShop.OpenInventory, l_Canvas);
        Button("ConfirmTeamButton", 700, 60, l_CardShop.ConfirmTeam, l_Canvas);
        Button("SaveButton", 500, 60, l_CardShop.SaveDeck, l_Canvas);
        Button("CloseButton", 300, 60, l_CardShop.DestoryConfirmScreen, l_Canvas);
        UglySwitchButton l_Switch = UI("SwitchButton", 100, 60, l_Canvas).AddComponent<UglySwitchButton>();
        l_Switch.gameObject.AddComponent<Button>().onClick.AddListener(l_Switch.Switch);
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
        Player.AddResource("Prefabs/Confirm", l_Root);
    }

    static void BuildTestScene()
    {
        GameObject l_Camera = new GameObject("Camera", typeof(Camera));
        l_Camera.tag = "MainCamera";
        l_Camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("TestObject", typeof(test), typeof(Collider));
    }
}
