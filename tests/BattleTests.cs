using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    static string Name((int i, int j) tile) => "TilePF(Clone) " + (tile.i * 5 + tile.j);

    static Tile At((int i, int j) tile) => GameObject.Find("Grid").transform.GetChild(tile.i * 5 + tile.j).GetComponent<Tile>();

    static string ScreenText => Game.Find("ScreenText").GetComponent<Text>().text;

    // GameScene in its first selection turn, each side's units placed on these tiles in the deck's order of ranks.
    static Game Battle(int[] deck, (int, int)[] mage, (int, int)[] king)
    {
        Game l_Game = GameSceneTests.Board("Default", deck).Do("click EndTurnButton", "wait 120");
        for (int l_Turn = 0; l_Turn < 2; l_Turn++)
        {
            (int, int)[] l_Tiles = GameLogic.c_PlayerIDForTurn == GameLogic.c_PlayerID ? mage : king;
            int l_Next = 0;
            for (int l_Rank = 1; l_Rank <= 5; l_Rank++)
                for (int k = 0; k < deck[l_Rank - 1]; k++)
                    l_Game.Do("click CardSpawner" + l_Rank, "click " + Name(l_Tiles[l_Next++]));
            l_Game.Do("click", "click EndTurnButton", "click EndTurnButton");
        }
        return l_Game.Do("wait 120");
    }

    // Ends turns until the player's selection turn, and for a move until the unit rests no more.
    static Game Turn(Game game, int player, (int, int) unit, bool isMove = false)
    {
        for (int l_Ends = 0; GameLogic.c_PlayerIDForTurn != player || GameLogic.c_GameState != GameLogic.GameState.SelectionTurn || isMove && At(unit).c_Unit.c_MoveTimeOut > 0; l_Ends++)
        {
            Assert.True(l_Ends < 20);
            game.Do("click EndTurnButton");
        }
        return game;
    }

    static Game Move(Game game, int player, params (int, int)[] path)
    {
        for (int k = 1; k < path.Length; k++)
            Turn(game, player, path[k - 1], true).Do("click " + Name(path[k - 1]), "click " + Name(path[k]), "wait 70");
        return game;
    }

    static Game Attack(Game game, int player, (int, int) from, (int, int) to) => Turn(game, player, from).Do("click " + Name(from), "click " + Name(to), "wait 70");

    [Fact]
    public void SelectingMarksWhereTheUnitMayGoAndClickingNowhereDeselects()
    {
        Game l_Game = Battle(new[] { 1, 0, 0, 0, 1 }, new[] { (2, 2), (2, 1) }, new[] { (5, 2), (5, 1) });
        Turn(l_Game, 1, (2, 2)).Do("click " + Name((2, 2)));
        Assert.Equal(GameLogic.GameState.SelectingUnit, GameLogic.c_GameState);
        Assert.Equal((Tile.TileState.Available, Tile.TileState.Available, Tile.TileState.Available, Tile.TileState.UnAvailable),
                     (At((1, 2)).c_CurrentState, At((3, 2)).c_CurrentState, At((2, 3)).c_CurrentState, At((2, 1)).c_CurrentState));

        l_Game.Do("click");
        Assert.Equal((GameLogic.GameState.SelectionTurn, Tile.TileState.None), (GameLogic.c_GameState, At((3, 2)).c_CurrentState));

        // Water is for rank 1 only.
        l_Game.Do("click " + Name((2, 1)));
        Assert.Equal((Tile.TileState.UnAvailable, Tile.TileState.Available), (At((3, 1)).c_CurrentState, At((1, 1)).c_CurrentState));
    }

    [Fact]
    public void MovingSpendsTheActionAndAMoveOntoGroundRestsTheUnitForItsNextTurn()
    {
        Game l_Game = Move(Battle(new[] { 1, 0, 0, 0, 0 }, new[] { (2, 0) }, new[] { (5, 4) }), 1, (2, 0), (3, 0));
        Card l_Unit = At((3, 0)).c_Unit;
        Assert.Equal((1, null), (l_Unit.c_PlayerID, At((2, 0)).c_Unit));
        Assert.Equal((0, 0, GameLogic.GameState.EndTurn, 2), (GameLogic.c_CurrentActionPoints, GameLogic.c_CurrentMovePoints, GameLogic.c_GameState, l_Unit.c_MoveTimeOut));
        Assert.Equal("ACP: 0", Game.Find("ActionPoints").GetComponent<Text>().text);
        l_Game.Do("wait 400");
        Assert.Equal(new Vector3(-0.5f, 0.6f, -2), l_Unit.transform.position);

        Turn(l_Game, 1, (3, 0)).Do("click " + Name((3, 0)), "click " + Name((4, 0)), "click");
        Assert.Equal((l_Unit, null), (At((3, 0)).c_Unit, At((4, 0)).c_Unit));

        Move(l_Game, 1, (3, 0), (4, 0));
        Assert.Same(l_Unit, At((4, 0)).c_Unit);
    }

    // The Mage's unit of one rank against the King's of another, met at (3, 0) and (4, 0); ranks 1, 2 and 5 on each side.
    static Game Fight(int mageRank, int kingRank, bool isKingBoosted = false)
    {
        int[] l_Slots = { 0, 0, 1, 0, 0, 2 };
        (int, int)[] l_Mage = { (0, 3), (0, 4), (0, 2) }, l_King = { (7, 3), (7, 4), (7, 2) };
        l_Mage[l_Slots[mageRank]] = (2, 0);
        l_King[l_Slots[kingRank]] = (5, 0);
        Game l_Game = Move(Move(Battle(new[] { 1, 1, 0, 0, 1 }, l_Mage, l_King), 1, (2, 0), (3, 0)), 2, (5, 0), (4, 0));
        if (!isKingBoosted)
            return Attack(l_Game, 1, (3, 0), (4, 0));
        Turn(l_Game, 2, (4, 0));
        GameLogic.c_OpponentAbilityPoints = 3;
        return Attack(l_Game.Do("click OpponentHero"), 2, (4, 0), (3, 0));
    }

    static (int, int) Units(int i, int j) => (At((i, j)).c_Unit?.c_PlayerID ?? 0, At((i, j)).c_Unit?.c_CardType.c_Rank ?? 0);

    [Fact]
    public void FightsGoByRankOneBeatsFiveBothWaysAndEqualRanksBothFall()
    {
        Fight(5, 2);
        Assert.Equal(((0, 0), (1, 5), 0, 1), (Units(3, 0), Units(4, 0), GameLogic.c_PlayerAbilityPoints, GameLogic.c_OpponentAbilityPoints));
        Fight(2, 5);
        Assert.Equal(((0, 0), (2, 5), 1, 0), (Units(3, 0), Units(4, 0), GameLogic.c_PlayerAbilityPoints, GameLogic.c_OpponentAbilityPoints));
        Fight(1, 5);
        Assert.Equal(((0, 0), (1, 1)), (Units(3, 0), Units(4, 0)));
        Fight(5, 1);
        Assert.Equal(((0, 0), (2, 1)), (Units(3, 0), Units(4, 0)));
        Fight(2, 2);
        Assert.Equal(((0, 0), (0, 0), 1, 1), (Units(3, 0), Units(4, 0), GameLogic.c_PlayerAbilityPoints, GameLogic.c_OpponentAbilityPoints));
        Fight(2, 2, true);
        Assert.Equal(((2, 2), (0, 0), 1, 0), (Units(3, 0), Units(4, 0), GameLogic.c_PlayerAbilityPoints, GameLogic.c_OpponentAbilityPoints));
    }

    [Fact]
    public void TheDefenderIsShownAndTheLoserRemovedWhenTheWinnersAttackHasPlayed()
    {
        Game l_Game = Move(Move(Battle(new[] { 0, 1, 0, 0, 1 }, new[] { (0, 4), (2, 0) }, new[] { (5, 0), (7, 4) }), 1, (2, 0), (3, 0)), 2, (5, 0), (4, 0));
        Card l_Defender = At((4, 0)).c_Unit;
        Turn(l_Game, 1, (3, 0)).Do("click " + Name((3, 0)), "click " + Name((4, 0)));
        // The card's children: Shield, then the unit's sprite.
        Assert.Equal((false, true), (l_Defender.transform.GetChild(0).gameObject.activeSelf, l_Defender.transform.GetChild(1).gameObject.activeSelf));
        Assert.True(At((3, 0)).c_Unit.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attacking"));
        l_Game.Do("wait 30");
        Assert.NotNull(At((4, 0)).c_Unit);
        l_Game.Do("wait 40");
        Assert.True(l_Defender == null);
    }

    [Fact]
    public void HeroAbilitiesSpendThreePointsTheMageGetsAnotherMove()
    {
        Game l_Game = Move(Battle(new[] { 2, 0, 0, 0, 0 }, new[] { (2, 0), (2, 4) }, new[] { (5, 0), (5, 4) }), 1, (2, 0), (3, 0));
        GameLogic.c_PlayerAbilityPoints = 2;
        l_Game.Do("click PlayerHero");
        Assert.Equal((0, 2, GameLogic.GameState.EndTurn), (GameLogic.c_CurrentActionPoints, GameLogic.c_PlayerAbilityPoints, GameLogic.c_GameState));

        GameLogic.c_PlayerAbilityPoints = 3;
        l_Game.Do("click PlayerHero");
        Assert.Equal((1, 1, 0, GameLogic.GameState.SelectionTurn), (GameLogic.c_CurrentActionPoints, GameLogic.c_CurrentMovePoints, GameLogic.c_PlayerAbilityPoints, GameLogic.c_GameState));
        Move(l_Game, 1, (2, 4), (3, 4));
        Assert.Equal((1, 1), Units(3, 4));
    }

    [Fact]
    public void TheEnemyFlagIsCarriedHomeToWinAndGoesBackWhenItsCarrierFalls()
    {
        Game l_Game = Move(Battle(new[] { 2, 0, 0, 0, 0 }, new[] { (2, 2), (1, 2) }, new[] { (7, 1), (7, 4) }), 1, (2, 2), (3, 2), (4, 2), (5, 2), (6, 2), (7, 2));
        Card l_Carrier = At((7, 2)).c_Unit;
        Assert.Equal((true, false), (l_Carrier.c_IsCarryingFlag, GameLogic.c_IsOpponentFlagAtBase));
        Assert.Same(l_Carrier.transform, GameLogic.c_OpponentFlag.transform.parent);

        Move(l_Game, 1, (1, 2), (2, 2), (3, 2), (4, 2), (5, 2), (6, 2));
        Attack(l_Game, 1, (7, 2), (7, 1)).Do("wait 200");
        Assert.Equal((true, null, new Vector3(4.5f, 0.5f, 0)), (GameLogic.c_IsOpponentFlagAtBase, GameLogic.c_OpponentFlag.transform.parent, GameLogic.c_OpponentFlag.transform.position));

        Move(l_Game, 1, (6, 2), (7, 2));
        Assert.True(At((7, 2)).c_Unit.c_IsCarryingFlag);
        Move(l_Game, 1, (7, 2), (6, 2), (5, 2), (4, 2), (3, 2), (2, 2), (1, 2));
        Assert.Equal("", ScreenText);
        Move(l_Game, 1, (1, 2), (0, 2));
        Assert.Equal("The Mage wins!!", ScreenText);
        l_Game.Do("click");
        Assert.EndsWith("scene MainMenu\n", l_Game.Output);
    }

    [Fact]
    public void WipingOutASideEndsTheGameAtTheTurnsChange()
    {
        Game l_Game = Attack(Move(Move(Battle(new[] { 1, 0, 0, 0, 0 }, new[] { (2, 0) }, new[] { (5, 0) }), 1, (2, 0), (3, 0)), 2, (5, 0), (4, 0)), 1, (3, 0), (4, 0));
        Assert.Equal("", ScreenText);
        l_Game.Do("click EndTurnButton");
        Assert.Equal("It's a draw!!", ScreenText);
        l_Game.Do("click");
        Assert.EndsWith("scene MainMenu\n", l_Game.Output);

        Game l_King = Move(Move(Battle(new[] { 1, 0, 0, 0, 0 }, new[] { (2, 0) }, new[] { (5, 0) }), 1, (2, 0), (3, 0)), 2, (5, 0), (4, 0));
        Turn(l_King, 2, (4, 0));
        GameLogic.c_OpponentAbilityPoints = 3;
        Attack(l_King.Do("click OpponentHero"), 2, (4, 0), (3, 0)).Do("click EndTurnButton");
        Assert.Equal("The King wins!!", ScreenText);
    }
}
