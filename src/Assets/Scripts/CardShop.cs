/*
 * Runs the deck-building screen for whichever player GameLogic's turn flags select. Start loads
 * that player's money and calls LoadShop, which moves previously bought cards into inventory slots
 * and saved team cards into team slots. Update copies money back into GameLogic every frame, so
 * purchases made in CardScript are kept. OpenShop and OpenInventory swap the visible panels by
 * moving them. ConfirmTeam must set readyToPlay before SaveDeck will write the team's card ids
 * into the player's deck and return to the main menu.
 */
using UnityEngine; //need for engine stuff
using UnityEngine.UI; //need for ui
public class CardShop : MonoBehaviour {

    /// <summary>
    /// Copied from the current player's GameLogic money in Start. CardScript subtracts card costs
    /// from it, and Update writes it back.
    /// </summary>
    public int money;                               //initial money
    private GameObject shop;                        //initial shop screen
    private GameObject shop_Button;
    private GameObject inventory;
    private GameObject inventory_Button;
    private GameObject team;                        //initial inventory screen
    private Text text;                              //text of current money
    private Vector3 SwitchButton_pos;               //position of shop/inventory button
    private Vector3 shop_position;                  //target position of shop
    private Vector3 team_position;                  //target position of your team
    private Vector3 inventorybutton_position;       //target position of inventory button
    private Vector3 shopbutton_position;            //target position of shop button
    /// <summary>
    /// Only ConfirmTeam sets this. SaveDeck does nothing while it is false.
    /// </summary>
    public bool readyToPlay = false;                //ready to play?
                                                    //--------------------------------

    void Start()
    {

        // The objects are found by name once and cached, so these names must exist and be active
        // when the scene starts.
        team = GameObject.Find("Team");         
        shop = GameObject.Find("Shop");
   

        // The starting positions are saved before anything moves, so OpenShop and OpenInventory
        // can put the panels back exactly.
        shop_position = shop.transform.position;
        team_position = team.transform.position;
        // The shop starts displaced by 800 on y, so the team panel shows first and IsShopOpen
        // starts false.
        shop.transform.Translate(new Vector2(0, 800)); //move shop screen downwards

        shop_Button = GameObject.Find("ShopButton");  
        inventory_Button = GameObject.Find("InventoryButton");
        // The inventory button's starting position is the spot where the two switch buttons take
        // turns appearing.
        SwitchButton_pos = inventory_Button.transform.position;
        inventory = GameObject.Find("Inventory");
        IsShopOpen = false;

        // Only the player whose turn flag is set supplies the starting money.
        if (GameLogic.c_DB_PlayerTurn_1)
        {
            money = GameLogic.c_DB_PlayerMoney_1;
        }
        if (GameLogic.c_DB_PlayerTurn_2)
        {
            money = GameLogic.c_DB_PlayerMoney_2;
        }
        text = GameObject.Find("Money_text").GetComponent<Text>();
     
    
        // Runs last, after the scene objects are cached, so restored cards can be placed into
        // existing slots.
        LoadShop(); //load all previous purchase items
    }


    /// <summary>
    /// Copies money to the current player's GameLogic entry each frame and updates the label. For
    /// example, a 30-cost purchase from 100 shows 70 on the next frame.
    /// </summary>
    void Update()
    {
        if (GameLogic.c_DB_PlayerTurn_1)
        {
            GameLogic.c_DB_PlayerMoney_1 = money;
            text.text = money.ToString();
        }
        if (GameLogic.c_DB_PlayerTurn_2)
        {
            GameLogic.c_DB_PlayerMoney_2 = money;
            text.text = money.ToString();
        }
     

    }

    /// <summary>
    /// Rebuilds the current player's deck from scratch, then loads MainMenu. It needs ConfirmTeam
    /// to have set readyToPlay first.
    /// </summary>
    public void SaveDeck()      //Save all cards in team into game logic
    {
        if (readyToPlay)
        {
            if (GameLogic.c_DB_PlayerTurn_1)
            {
                GameLogic.c_DeckPlayer_1.Clear();
            }
            if (GameLogic.c_DB_PlayerTurn_2)
            {
                GameLogic.c_DeckPlayer_2.Clear();
            }
            // Walks each child slot of the team panel and each card inside it, so the deck order
            // follows slot order, then card order within a slot. Every card child must carry a
            // CardScript.
            foreach (Transform slot in team.transform)
            {
               
                foreach (Transform card in slot.transform)
                {
                    
                    if (GameLogic.c_DB_PlayerTurn_1)
                    {
                        GameLogic.c_DeckPlayer_1.Add(card.GetComponent<CardScript>().Card_ID);
                    }
                    if (GameLogic.c_DB_PlayerTurn_2)
                    {
                        GameLogic.c_DeckPlayer_2.Add(card.GetComponent<CardScript>().Card_ID);
                    }
          
                }
               
            }

            
                Application.LoadLevel("MainMenu");
            
        }
     
            
        
    }

    /// <summary>
    /// Parks the team panel and shop button at y 2000, moves the inventory button into the shared
    /// switch spot, and restores the shop to its saved position.
    /// </summary>
    public void OpenShop() //open shop
    {
        team.transform.position = new Vector3(0, 2000, 0);
        shop_Button.transform.position =new Vector3(0,2000,0);
        inventory_Button.transform.position = SwitchButton_pos;
        shop.transform.position = shop_position;
        IsShopOpen = true;

    }

    /// <summary>
    /// Restores the current player's cards by matching each Card-tagged object's Card_ID against
    /// their saved id lists, using RankNumber to choose the slot.
    /// </summary>
    public void LoadShop() //load previous purchase items
    {
        if (GameLogic.c_DB_PlayerTurn_1)
        {
            foreach (GameObject card in GameObject.FindGameObjectsWithTag("Card"))
            {

                foreach (int id in GameLogic.Bought_cards)
                {

                    if (card.GetComponent<CardScript>().Card_ID == id)
                    {
                        switch (card.GetComponent<CardScript>().RankNumber)
                        {
                            case 1:
                                card.transform.SetParent(GameObject.Find("InventorySlot_1").transform);
                                break;
                            case 2:
                                card.transform.SetParent(GameObject.Find("InventorySlot_2").transform);
                                break;
                            case 3:
                                card.transform.SetParent(GameObject.Find("InventorySlot_3").transform);
                                break;
                            case 4:
                                card.transform.SetParent(GameObject.Find("InventorySlot_4").transform);
                                break;
                            case 5:
                                card.transform.SetParent(GameObject.Find("InventorySlot_5").transform);
                                break;
                            case 6:
                                card.transform.SetParent(GameObject.Find("InventorySlot_trap").transform);
                                break;
                            default: Debug.Log("Something is wrong");
                                break;


                        }

                    }
                }
                // The deck pass runs after the purchase pass, so a card whose id is in both lists
                // ends up in the team Slot_N rather than the inventory.
                foreach (int id in GameLogic.c_DeckPlayer_1)
                {

                    if (card.GetComponent<CardScript>().Card_ID == id)
                    {
                        switch (card.GetComponent<CardScript>().RankNumber)
                        {
                            case 1:
                                card.transform.SetParent(GameObject.Find("Slot_1").transform);
                                break;
                            case 2:
                                card.transform.SetParent(GameObject.Find("Slot_2").transform);
                                break;
                            case 3:
                                card.transform.SetParent(GameObject.Find("Slot_3").transform);
                                break;
                            case 4:
                                card.transform.SetParent(GameObject.Find("Slot_4").transform);
                                break;
                            case 5:
                                card.transform.SetParent(GameObject.Find("Slot_5").transform);
                                break;
                            case 6:
                                card.transform.SetParent(GameObject.Find("Slot_trap").transform);
                                break;
                            default: Debug.Log("Something is wrong");
                                break;


                        }

                    }

                }

            }
        }
        // This mirrors the player-one branch but uses Bought_cards2 and c_DeckPlayer_2.
        if (GameLogic.c_DB_PlayerTurn_2)
        {
            foreach (GameObject card in GameObject.FindGameObjectsWithTag("Card"))
            {

                foreach (int id in GameLogic.Bought_cards2)
                {

                    if (card.GetComponent<CardScript>().Card_ID == id)
                    {
                        switch (card.GetComponent<CardScript>().RankNumber)
                        {
                            case 1:
                                card.transform.SetParent(GameObject.Find("InventorySlot_1").transform);
                                break;
                            case 2:
                                card.transform.SetParent(GameObject.Find("InventorySlot_2").transform);
                                break;
                            case 3:
                                card.transform.SetParent(GameObject.Find("InventorySlot_3").transform);
                                break;
                            case 4:
                                card.transform.SetParent(GameObject.Find("InventorySlot_4").transform);
                                break;
                            case 5:
                                card.transform.SetParent(GameObject.Find("InventorySlot_5").transform);
                                break;
                            case 6:
                                card.transform.SetParent(GameObject.Find("InventorySlot_trap").transform);
                                break;
                            default: Debug.Log("Something is wrong");
                                break;


                        }

                    }
                }
                foreach (int id in GameLogic.c_DeckPlayer_2)
                {

                    if (card.GetComponent<CardScript>().Card_ID == id)
                    {
                        switch (card.GetComponent<CardScript>().RankNumber)
                        {
                            case 1:
                                card.transform.SetParent(GameObject.Find("Slot_1").transform);
                                break;
                            case 2:
                                card.transform.SetParent(GameObject.Find("Slot_2").transform);
                                break;
                            case 3:
                                card.transform.SetParent(GameObject.Find("Slot_3").transform);
                                break;
                            case 4:
                                card.transform.SetParent(GameObject.Find("Slot_4").transform);
                                break;
                            case 5:
                                card.transform.SetParent(GameObject.Find("Slot_5").transform);
                                break;
                            case 6:
                                card.transform.SetParent(GameObject.Find("Slot_trap").transform);
                                break;
                            default: Debug.Log("Something is wrong");
                                break;


                        }

                    }

                }

            }
        }


     

    }
    /// <summary>
    /// Swaps back to the team view, putting the shop button in the shared switch spot.
    /// </summary>
    public void OpenInventory() //open inventory
    {
        team.transform.position = team_position;
        // Translate is relative, so each call moves the shop another 800 from wherever it is. Only
        // OpenShop restores its absolute position.
        shop.transform.Translate(new Vector2(0, 800));
        inventory_Button.transform.position = new Vector3(0,2000,0);
        shop_Button.transform.position = SwitchButton_pos;
        IsShopOpen = false;
    }

    /// <summary>
    /// Static, so every script reads the same open-or-closed value whatever CardShop instance set
    /// it.
    /// </summary>
    public static bool IsShopOpen = false;

    /// <summary>
    /// Sets readyToPlay true, then clears it if any Team-tagged slot is not filled exactly to its
    /// Dropzone_limit. Children with other tags are ignored.
    /// </summary>
    public void ConfirmTeam() //confirm your team before moving to game
    {
       readyToPlay = true;
       foreach (Transform slot in team.transform)
        {
            // With a limit of 1, an empty slot or a slot holding two cards blocks play.
            if (slot.tag == "Team" && slot.childCount != slot.GetComponent<Dropzone>().Dropzone_limit)
            {
                readyToPlay = false;
            }
      
        }
        
    }

    /// <summary>
    /// Destroys the object named Confirm and clears the shared popup flag so a new popup can spawn.
    /// </summary>
    public void DestoryConfirmScreen() //destroy confirm screen
    {
        Destroy(GameObject.Find("Confirm"));
        GameLogic.c_DB_IsConfirmScreenActive = false;
    }

}
