/*
 * Drives the DeckBuildOptions scene through Game commands and checks where each card ends up, the
 * money shown and the static GameLogic lists afterwards. Each test builds a new Game, whose
 * constructor resets GameLogic; lists or money are then seeded before a player button opens the
 * shop, so the opened view shows them. A card's place is read from its parent's name: StoreSlot_n
 * is the shop, InventorySlot_n is owned but unequipped, and Slot_n is the team. Player 1's
 * untouched money reads 300, and one 30-coin purchase leaves 270.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeckBuildTests
{
    // The shop for player 1, with these cards bought earlier.
    static Game Shop(params int[] bought)
    {
        Game l_Game = new Game("DeckBuildOptions");
        // Set after the constructor has run GameLogic.ResetGame, and before Player1Button opens
        // the shop that shows these cards as owned.
        GameLogic.Bought_cards = new List<int>(bought);
        return l_Game.Do("click Player1Button", "wait 1");
    }

    // A full team: every Team slot of the scene filled.
    static readonly int[] c_FullTeam = { 1, 2, 3, 4, 5, 6, 7, 10, 13, 14 };

    static string Money => Game.Find("Money_text").GetComponent<Text>().text;
    /// <summary>
    /// Names the slot holding a card, e.g. InventorySlot_3 for a bought Lieutenant_7, or Slot_3
    /// once it is equipped.
    /// </summary>
    static string Slot(string card) => Game.Find(card).parent.name;

    [Fact]
    public void EachPlayerSeesOnlyTheirOwnMoneyAndCards()
    {
        Game l_Game = new Game("DeckBuildOptions");
        GameLogic.Bought_cards = new List<int> { 8 };
        // Player 1 owns card 8 and has the full team, which includes 7; only player 2's money is
        // changed, to 120.
        GameLogic.c_DeckPlayer_1 = new List<int>(c_FullTeam);
        GameLogic.c_DB_PlayerMoney_2 = 120;
        l_Game.Do("click Player1Button", "wait 1");
        Assert.Equal(("InventorySlot_3", "Slot_3", "300"), (Slot("Lieutenant_8"), Slot("Lieutenant_7"), Money));

        // A full team lets confirm then save return to the main menu, whose DeckBuilderButton
        // opens the options again, this time for player 2.
        l_Game.Do("click ConfirmTeamButton", "click SaveButton", "click DeckBuilderButton", "click Player2Button", "wait 1");
        // Player 2 owns neither card, so both sit in the store, and the money shown is player 2's
        // 120.
        Assert.Equal(("StoreSlot_3", "StoreSlot_3", "120"), (Slot("Lieutenant_8"), Slot("Lieutenant_7"), Money));
    }

    [Fact]
    public void ShopAndInventoryButtonsSwitchTheViews()
    {
        Shop().Do("click ShopButton");
        // Opening the shop puts it at y 520 and lifts the team panel to y 2000; the inventory
        // button swaps them back.
        Assert.Equal((520f, 2000f, true), (Game.Find("Shop").position.y, Game.Find("Team").position.y, CardShop.IsShopOpen));

        new Game("DeckBuildOptions").Do("click Player1Button", "click ShopButton", "click InventoryButton");
        Assert.Equal((1320f, 520f, false), (Game.Find("Shop").position.y, Game.Find("Team").position.y, CardShop.IsShopOpen));
    }

    [Fact]
    public void ConfirmingAStoreCardBuysItWhenTheMoneySuffices()
    {
        Shop().Do("click ShopButton", "click Lieutenant_7");
        // Clicking a store card only opens the confirm screen, showing its price and the unit's
        // idle sprite.
        Assert.Equal("30", Game.Find("Price").GetComponent<Text>().text);
        Assert.Equal("Lieutenant_Idle0001", Game.Find("C.Unit_Image").GetComponent<Image>().overrideSprite.name);

        new Game("DeckBuildOptions").Do("click Player1Button", "click ShopButton", "click Lieutenant_7", "click ConfirmButton");
        // Confirming spends 30 of 300, leaving 270, and records 7 as player 1's only bought card.
        Assert.Equal(("InventorySlot_3", "270", 7), (Slot("Lieutenant_7"), Money, Assert.Single(GameLogic.Bought_cards)));

        Game l_Poor = new Game("DeckBuildOptions");
        // 20 is below the 30 price, so confirming leaves the card in the store and the money at
        // 20.
        GameLogic.c_DB_PlayerMoney_1 = 20;
        l_Poor.Do("click Player1Button", "click ShopButton", "click Lieutenant_7", "click ConfirmButton");
        Assert.Equal(("StoreSlot_3", "20"), (Slot("Lieutenant_7"), Money));
        Assert.Empty(GameLogic.Bought_cards);

        // A full inventory slot takes no purchase.
        Game l_Full = Shop(7);
        // InventorySlot_3 already holds the bought Lieutenant_7, so a limit of 1 leaves no room
        // for Lieutenant_8.
        Game.Find("InventorySlot_3").GetComponent<Dropzone>().Dropzone_limit = 1;
        l_Full.Do("click ShopButton", "click Lieutenant_8", "click ConfirmButton");
        Assert.Equal(("StoreSlot_3", "300"), (Slot("Lieutenant_8"), Money));
    }

    [Fact]
    public void EachClosingOfTheConfirmScreenBuysNothingAndLetsAnotherOpen()
    {
        Game l_Game = Shop().Do("click ShopButton");
        // All three closings run on the same scene, so one that left the screen open or kept it
        // from reopening fails the next pass.
        foreach (string l_Closing in new[] { "click CancelButton", "click Price", "click CloseButton" })
        {
            l_Game.Do("click Lieutenant_7");
            Assert.NotNull(GameObject.Find("Confirm"));
            l_Game.Do(l_Closing);
            Assert.Null(GameObject.Find("Confirm"));
        }
        Assert.Equal(("StoreSlot_3", "300"), (Slot("Lieutenant_7"), Money));
    }

    [Fact]
    public void ClickingEquipsAnInventoryCardAndUnequipsATeamCard()
    {
        // Clicking an owned inventory card moves its id from Bought_cards into c_DeckPlayer_1.
        Shop(7).Do("click Lieutenant_7");
        Assert.Equal("Slot_3", Slot("Lieutenant_7"));
        Assert.Equal(new[] { 7 }, GameLogic.c_DeckPlayer_1);
        Assert.Empty(GameLogic.Bought_cards);

        Shop(7).Do("click Lieutenant_7", "click Lieutenant_7");
        Assert.Equal("InventorySlot_3", Slot("Lieutenant_7"));
        Assert.Empty(GameLogic.c_DeckPlayer_1);
        Assert.Equal(new[] { 7 }, GameLogic.Bought_cards);
    }

    [Fact]
    public void DroppingACardOnASlotOfItsRankBuysEquipsOrUnequipsIt()
    {
        // Miner_4 belongs to StoreSlot_2 and is refused on InventorySlot_1; 270 shows that only
        // Thief_1 was bought.
        Shop().Do("drag Thief_1 InventorySlot_1", "drag Miner_4 InventorySlot_1");
        Assert.Equal(("InventorySlot_1", "StoreSlot_2", "270"), (Slot("Thief_1"), Slot("Miner_4"), Money));

        // Dropped back on its store slot, a store card is not bought; dropped on the team, it is bought into the deck.
        Shop().Do("drag Thief_1 StoreSlot_1", "drag Thief_2 Slot_1");
        Assert.Equal(("StoreSlot_1", "Slot_1", "270"), (Slot("Thief_1"), Slot("Thief_2"), Money));
        // Buying by a drop on the team puts card 2 straight into the deck and leaves Bought_cards
        // empty.
        Assert.Equal((2, 0), (Assert.Single(GameLogic.c_DeckPlayer_1), GameLogic.Bought_cards.Count));

        // Slot_3 takes one card: Lieutenant_8, dropped after Lieutenant_7, returns to the
        // inventory and the deck holds only 7.
        Shop(7, 8).Do("drag Lieutenant_7 Slot_3", "drag Lieutenant_8 Slot_3");
        Assert.Equal(("Slot_3", "InventorySlot_3"), (Slot("Lieutenant_7"), Slot("Lieutenant_8")));
        Assert.Equal(new[] { 7 }, GameLogic.c_DeckPlayer_1);

        Shop(7).Do("drag Lieutenant_7 Slot_3", "drag Lieutenant_7 InventorySlot_3");
        Assert.Equal("InventorySlot_3", Slot("Lieutenant_7"));
        Assert.Empty(GameLogic.c_DeckPlayer_1);

        // Dropped back on its store slot, a bought card is refunded and no longer bought.
        Shop().Do("drag Thief_1 InventorySlot_1", "drag Thief_1 StoreSlot_1");
        // The refund gives back the full 30, so the money is 300 again.
        Assert.Equal(("StoreSlot_1", "300"), (Slot("Thief_1"), Money));
        Assert.Empty(GameLogic.Bought_cards);
    }

    [Fact]
    public void PlayerTwosDropsChangeOnlyPlayerTwosLists()
    {
        Game l_Game = new Game("DeckBuildOptions");
        GameLogic.Bought_cards2 = new List<int> { 7 };
        // Player 2's drops move ids between Bought_cards2 and c_DeckPlayer_2.
        l_Game.Do("click Player2Button", "wait 1", "drag Lieutenant_7 Slot_3");
        Assert.Equal((7, 0), (Assert.Single(GameLogic.c_DeckPlayer_2), GameLogic.Bought_cards2.Count));

        l_Game.Do("drag Lieutenant_7 InventorySlot_3");
        Assert.Equal((0, 7), (GameLogic.c_DeckPlayer_2.Count, Assert.Single(GameLogic.Bought_cards2)));
        Assert.Equal((0, 0), (GameLogic.c_DeckPlayer_1.Count, GameLogic.Bought_cards.Count));
    }

    [Fact]
    public void SavingKeepsTheTeamAndTheMoneyForThatPlayer()
    {
        Game l_Game = new Game("DeckBuildOptions");
        // This is c_FullTeam without 7, so Slot_3 stays empty; the drag below buys Lieutenant_7
        // into the inventory, not the team.
        GameLogic.c_DeckPlayer_1 = new List<int> { 1, 2, 3, 4, 5, 6, 10, 13, 14 };
        l_Game.Do("click Player1Button", "wait 1", "drag Lieutenant_7 InventorySlot_3", "click SaveButton", "click ConfirmTeamButton", "click SaveButton");
        // With a Team slot short, neither saving nor confirming lets the shop go.
        Assert.DoesNotContain("scene MainMenu", l_Game.Output);

        // Equipping it fills the team, and SaveButton works even with the shop view open.
        l_Game.Do("click Lieutenant_7", "click ConfirmTeamButton", "click ShopButton", "click SaveButton");
        Assert.EndsWith("scene MainMenu\n", l_Game.Output);
        // Assert.Equal compares in order, so 7 is saved between 6 and 10, not appended at the end.
        Assert.Equal(c_FullTeam, GameLogic.c_DeckPlayer_1);

        // The next visit opens on the team: a click unequips and equips again.
        l_Game.Do("click DeckBuilderButton", "click Player1Button", "wait 1");
        // The card stays equipped, and the 270 left after its purchase is kept.
        Assert.Equal(("Slot_3", "270"), (Slot("Lieutenant_7"), Money));
        l_Game.Do("click Lieutenant_7", "click Lieutenant_7");
        Assert.Equal("Slot_3", Slot("Lieutenant_7"));
    }

    [Fact]
    public void SwitchButtonAsksForTheGameScene()
    {
        Assert.EndsWith("GameScene\n", Shop().Do("click SwitchButton").Output);
    }
}
