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
        Player.AddScene("TestScene", BuildTestScene);
    }

    /* --- Helpers --- */
    // A UI object: its position is in screen pixels.
    static GameObject UI(string name, float x, float y)
    {
        GameObject l_Object = new GameObject(name, typeof(RectTransform));
        l_Object.transform.position = new Vector3(x, y, 0);
        return l_Object;
    }

    static GameObject Button(string name, float x, float y, UnityAction onClick)
    {
        GameObject l_Button = UI(name, x, y);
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

    static void BuildTestScene()
    {
        GameObject l_Camera = new GameObject("Camera", typeof(Camera));
        l_Camera.tag = "MainCamera";
        l_Camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("TestObject", typeof(test), typeof(Collider));
    }
}
