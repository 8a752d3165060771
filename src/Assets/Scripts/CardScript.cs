/*
 * Represents one card on the deck-building screen and runs its confirm popup. When SpawnConfirm is
 * called, it builds the popup, shows the unit portrait, and reads the parent's tag to record
 * whether the card sits in the team, the inventory or the store. The popup's button calls
 * DestoryConfirmScreen on the same card. That method removes the popup. For a store card the
 * player can afford, it also records the purchase in the current player's GameLogic list, takes
 * the cost from CardShop.money and moves the card into its inventory slot. The shared
 * GameLogic.c_DB_IsConfirmScreenActive flag stops a second popup from spawning while one is up.
 */
using UnityEngine;                  //need for engine stuff
using System.Collections;           //need for array list
using System.Collections.Generic;   //for dictionary lists
using UnityEngine.UI;               //need for ui
using UnityEngine.EventSystems;     //for touches and drags of the cards
using UnityEngine.Events;           //for events

public class CardScript : MonoBehaviour {

    /// <summary>
    /// Set by SpawnConfirm from the parent's tag. DestoryConfirmScreen only buys the card when this
    /// is Store.
    /// </summary>
    public CardState state;
    public int Card_ID;         //card id for unit database
    /// <summary>
    /// Picks the destination slot: 1 to 5 map to InventorySlot_1 to InventorySlot_5, and 6 maps to
    /// InventorySlot_trap. CardShop.LoadShop uses the same mapping when it restores purchases.
    /// </summary>
    public int RankNumber;      //for make sure items are in the right spot
    /// <summary>
    /// Start overwrites this with 30, so any value set in the Inspector is replaced at runtime.
    /// </summary>
    public int Cost;            //cost to buy
    /// <summary>
    /// Set to true only on a successful purchase in DestoryConfirmScreen.
    /// </summary>
    public bool purchased;      //is purchased?
    public bool used;           //unuse it 
    public string color;        //card color?
    public string unit_Name;    //card name
    GameObject unit_image;
    private Color colorStart, colorEnd; //color of card

    private static Dictionary< string, int> cost = new Dictionary<string, int> ();   //dictionary - a card shop item
    private static Dictionary< string, int> costshop = new Dictionary<string, int> ();   //dictionary - a card inventory item
    private float duration = 3f;

    void Start ()
    {
        Cost = 30;
    }
	
	// Update is called once per frame
	void Update ()
    {
   
      
	}

    /// <summary>
    /// Opens the confirm popup for this card. It must run before DestoryConfirmScreen, because that
    /// method depends on the state set here.
    /// </summary>
    public void SpawnConfirm()
    {

        // If a popup is already up, nothing is spawned, so two cards cannot have popups at the
        // same time.
        if (!GameLogic.c_DB_IsConfirmScreenActive)
        {
            // The popup is created at z -1 and then parented to the object named Canvas so it
            // renders in the UI. The large local scale sizes it inside that canvas.
            GameObject confirm = Instantiate(Resources.Load("Prefabs/Confirm"), new Vector3(0, 0, -1.0f), Quaternion.identity) as GameObject;
            confirm.transform.SetParent(GameObject.Find("Canvas").transform);
             confirm.GetComponent<RectTransform>().localScale = new Vector3(50.5f, 58.6f, 29.4f);

            // The portrait, button and price objects are looked up by name with GameObject.Find,
            // so the first active object with that name in the scene is the one changed. A
            // unit_Name outside these five cases leaves the portrait unchanged and only logs.
            switch(unit_Name)//get image for subscreen
            {
                case "Colonel":
                    GameObject.Find("C.Unit_Image").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UnitProfiles/Colonel_Idle0001");
                    break;
                case "Lieutenant":
                    GameObject.Find("C.Unit_Image").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UnitProfiles/Lieutenant_Idle0001");
                    break;
                case "Marshal":
                    GameObject.Find("C.Unit_Image").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UnitProfiles/Marshal_Idle0001");
                    break;
                case "Miner":
                    GameObject.Find("C.Unit_Image").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UnitProfiles/Miner_Idle0001");
                    break;
                case "Thief":
                    GameObject.Find("C.Unit_Image").GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("UnitProfiles/Thief_Idle0001");
                    break;
                default: Debug.Log("Something is wrong"); //shouldnt happen
                    break;
            }
            // The listener captures this card, so pressing the popup's button runs this card's
            // DestoryConfirmScreen with its own RankNumber, Cost and state.
            GameObject.Find("ConfirmButton").GetComponent<Button>().onClick.AddListener(() => { DestoryConfirmScreen(); });//destory confirm screen

            // The parent's tag decides both the price label and the state. For example, a card
            // under a Store-tagged slot shows "30" and becomes Store, while a card under a
            // Team-tagged slot shows "Remove" and becomes Used.
            switch (transform.parent.tag)//if it is in 3 different locations do:
            {
          
                case "Team":
                    state = CardState.Used; //make it "used",
                    GameObject.Find("Price").GetComponent<Text>().text = "Remove"; //show remove in the subscreen
                    break;

                case "Inventory":
                    state = CardState.Inventory;//make it inventory
                    GameObject.Find("Price").GetComponent<Text>().text = "Equip?";//show option to equip card

                    break;

                case "Store":
                    state = CardState.Store;//make it store
                    GameObject.Find("Price").GetComponent<Text>().text = Cost.ToString();//show cost to purchase
                    break;

                default: Debug.Log("Something is wrong");//shouldn't happen
                    break;
            }
           

            
        }
        // This runs even when the guard above skipped spawning, so the flag stays true until
        // DestoryConfirmScreen or another handler clears it.
        GameLogic.c_DB_IsConfirmScreenActive = true;

    }

    /// <summary>
    /// Closes the popup and attempts the purchase. Whether or not anything is bought, the card
    /// always fades back in and the popup flag is cleared at the end.
    /// </summary>
    public void DestoryConfirmScreen() //destory subscreen
    {
        Debug.Log("Destroy");
        // Destroys the parent of ButtonParent, which is the popup's root object. Unity completes
        // the destruction at the end of the frame.
        Destroy(GameObject.Find("ButtonParent").transform.parent.gameObject);
        // The slot for this card's RankNumber must exist in the scene. For example, RankNumber 3
        // looks up InventorySlot_3, and RankNumber 6 looks up InventorySlot_trap.
        Transform l_Slot = GameObject.Find(RankNumber == 6 ? "InventorySlot_trap" : "InventorySlot_" + RankNumber).transform; //the slot a purchase goes to
        // Buys only while the slot holds fewer children than its Dropzone_limit. With a limit of 2
        // and two cards already in the slot, nothing is bought.
        if (l_Slot.childCount < l_Slot.GetComponent<Dropzone>().Dropzone_limit) //if the slot is not full then do:
        {
            switch (RankNumber)//match a card to a slot
            {
                case 1:
                    // Team and inventory cards skip the purchase, so their popups only close.
                    if (state == CardState.Store)//only store items can be moved
                    {
                        // Affordability uses the CardShop on UserInterface. With money 100 and
                        // Cost 30, the buy goes through and money becomes 70. With money 20,
                        // nothing changes.
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true; //make sure that the purchase item is remember for an inventory
                            // The id goes into the list of whichever turn flag is set. If both
                            // flags were true, it would be added to both lists.
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost; //spend money

                            transform.SetParent(GameObject.Find("InventorySlot_1").transform);
                        }
                    }
                    break;
                case 2:
                    if (state == CardState.Store)
                    {
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true;
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            transform.SetParent(GameObject.Find("InventorySlot_2").transform);
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost;

                        }
                    }
                    break;
                case 3:
                    if (state == CardState.Store)
                    {
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true;
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            transform.SetParent(GameObject.Find("InventorySlot_3").transform);
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost;

                        }
                    }

                    break;
                case 4:
                    if (state == CardState.Store)
                    {
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true;
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            transform.SetParent(GameObject.Find("InventorySlot_4").transform);
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost;

                        }
                    }

                    break;
                case 5:
                    if (state == CardState.Store)
                    {
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true;
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            transform.SetParent(GameObject.Find("InventorySlot_5").transform);
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost;

                        }
                    }

                    break;
                case 6:
                    if (state == CardState.Store)
                    {
                        if (GameObject.Find("UserInterface").GetComponent<CardShop>().money >= Cost)
                        {
                            purchased = true;
                            if (GameLogic.c_DB_PlayerTurn_1)
                            {
                                GameLogic.Bought_cards.Add(Card_ID);
                            }
                            if (GameLogic.c_DB_PlayerTurn_2)
                            {
                                GameLogic.Bought_cards2.Add(Card_ID);
                            }
                            transform.SetParent(GameObject.Find("InventorySlot_trap").transform);
                            GameObject.Find("UserInterface").GetComponent<CardShop>().money -= Cost;

                        }
                    }
                    break;
                default: Debug.Log("Something is wrong"); //shouldnt happen
                    break;

            }
            

        }
        // Drops the card's alpha to 0 so that FadeIn can cross-fade it back to full over three
        // seconds.
        gameObject.GetComponent<CanvasRenderer>().SetAlpha(0f); 
        FadeIn(); //fades in if moved or did not move
        GameLogic.c_DB_IsConfirmScreenActive = false; //no longer need to show confirm screen


    }
    public void FadeIn() //fades the card into the slot
    {
        GetComponent<Image>().CrossFadeAlpha(1.0f, 3.0f, false);
    }

    /// <summary>
    /// The three places a card can be, as read from its parent's tag in SpawnConfirm.
    /// </summary>
    public enum CardState
    {
        Used,
        Store,
        Inventory
    }
}
