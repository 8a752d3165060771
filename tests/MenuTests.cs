/*
 * Checks the menu buttons by the scene name each click writes to the Game output, the single
 * SoundManager kept across a scene load, and the TestScene object that follows the mouse once
 * clicked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsOpenTheEnvironmentSelectAndTheDeckBuildOptions()
    {
        Assert.EndsWith("scene EnvironMentSelect\n", new Game("MainMenu").Do("click StartButton").Output);
        Assert.NotNull(GameObject.Find("WinterButton"));

        Assert.EndsWith("scene DeckBuildOptions\n", new Game("MainMenu").Do("click DeckBuilderButton").Output);
        Assert.NotNull(GameObject.Find("Player1Button"));
    }

    [Fact]
    public void BackButtonOpensTheMainMenu()
    {
        Assert.EndsWith("scene MainMenu\n", new Game("DeckBuildOptions").Do("click BackButton").Output);
        Assert.NotNull(GameObject.Find("StartButton"));
    }

    [Fact]
    public void OneSoundManagerPlaysOnOverSceneLoads()
    {
        string l_Output = new Game("MainMenu").Do("click DeckBuilderButton", "show SoundManager", "click BackButton", "show").Output;

        string[] l_Managers = l_Output.Split('\n').Where(l_Line => l_Line.StartsWith("SoundManager")).ToArray();
        // One SoundManager line per show, each with the Bgm source playing at 0.5, means one
        // manager before and one after BackButton reloads the menu.
        Assert.Equal(2, l_Managers.Length);
        Assert.All(l_Managers, l_Line => Assert.Contains("AudioSource Bgm volume 0.5 playing", l_Line));
        Assert.Same(SoundManager.instance.gameObject, GameObject.Find("SoundManager"));
    }

    [Fact]
    public void TestObjectFollowsTheMouseSmoothlyOnceClicked()
    {
        Game l_Game = new Game("TestScene").Do("mouse 0 384", "wait 30");
        // Before any click, moving the mouse doesn't move the object.
        Assert.Equal(0, Game.Find("TestObject").position.x);

        // The click puts the mouse over the object, at the screen's centre: x = (128 + 512) / 128.
        l_Game.Do("click TestObject", "wait 120");
        Assert.Equal(5, Game.Find("TestObject").position.x, 2);

        l_Game.Do("mouse 0 384");
        // One step after the mouse moves back the object is still between 4 and 4.9, so it eases
        // toward its target.
        Assert.InRange(Game.Find("TestObject").position.x, 4, 4.9f);
        l_Game.Do("wait 120");
        // With the mouse at x 0 the target is (128 + 0) / 128 = 1.
        Assert.Equal(1, Game.Find("TestObject").position.x, 2);
    }
}
