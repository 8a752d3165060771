using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays commands through the Example's scenes and the player, as `dotnet run --project Example` does.
public class Game
{
    // The game's own deck setting, which a test may change and GameLogic.ResetGame leaves alone.
    static readonly int[] c_StandardDeck = GameLogic.c_StandardDeck;

    readonly StringWriter c_Output = new StringWriter();
    readonly Player c_Player;

    public Game(string scene)
    {
        GameLogic.ResetGame();
        GameEvents.ResetGame();
        // Put back before every game, so a deck that one test sets does not carry into the next.
        GameLogic.c_StandardDeck = c_StandardDeck;
        Scenes.Register();
        c_Player = new Player(c_Output);
        // Empty input only loads the scene; the test's commands come later through Do.
        c_Player.Run(new StringReader(""), scene);
    }

    /// <summary>
    /// Dropping "\r" lets tests match "\n" line ends on every platform.
    /// </summary>
    public string Output => c_Output.ToString().Replace("\r", "");

    public Game Do(params string[] commands)
    {
        foreach (string l_Command in commands)
            c_Player.Do(l_Command);
        return this;
    }

    public static Transform Find(string name) => GameObject.Find(name).transform;
}
