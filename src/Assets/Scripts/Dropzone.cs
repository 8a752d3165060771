using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Dropzone : MonoBehaviour, IDropHandler {

	/* This script is responsible for creating Dropzones, that exist in Unity as 
	 * seperate spaces relative to the parent position ("Inventory", "Team", "Store").
	 * Shown below is the information regarding the properties of that Dropzone
	 */
	// int variables: Dropzone_rank - the number that invokes corresponding CardType
	// Dropzone_limit - the limit of elements
	// Dropzone_unitCount - the unit count, a.k.a amount of children
	public int Dropzone_rank, Dropzone_limit, Dropzone_unitCount;

	// string variable: Dropzone_type - descriptive. gives the role of the current Dropzone, 
	// for example "Inventory", "Team" or "Store".
	public string Dropzone_type;

    // GameObject variables: the shop that should be easily accessed at any given time
    private GameObject shop;

    // Use this for initialization
    void Start () {
        shop = GameObject.Find("Shop");
		// Taken once at start; OnDrop checks childCount live.
		Dropzone_unitCount = gameObject.transform.childCount;

		// Every starting child must carry a CardScript and gets this zone's rank.
		foreach (Transform child in transform) {
			child.GetComponent<CardScript>().RankNumber = Dropzone_rank;
		}
    }

    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log(eventData.pointerDrag.name + "was dropped on" + gameObject.name);

        Draggable drag = eventData.pointerDrag.GetComponent<Draggable>();
		CardScript card = eventData.pointerDrag.GetComponent<CardScript>();

		// Needs a Draggable, a free place under the limit and a matching rank. A refused drop
		// leaves parentToReturnTo alone, so the card goes back.
		if (drag != null && transform.childCount < Dropzone_limit && card.RankNumber == Dropzone_rank) {
			
			// A bought card lands in the deck when dropped on Team, otherwise in the bought list.
			if (drag.parentToReturnTo.tag == "Store" && transform.tag != "Store" && GameObject.Find("UserInterface").GetComponent<CardShop>().money >= card.Cost)
			 {
					card.purchased = true;
						if(GameLogic.c_DB_PlayerTurn_1){
							(transform.tag == "Team" ? GameLogic.c_DeckPlayer_1 : GameLogic.Bought_cards).Add(card.Card_ID);
						}
						if(GameLogic.c_DB_PlayerTurn_2){
							(transform.tag == "Team" ? GameLogic.c_DeckPlayer_2 : GameLogic.Bought_cards2).Add(card.Card_ID);
						}
					drag.parentToReturnTo = transform;
					GameObject.Find("UserInterface").GetComponent<CardShop>().money -= card.Cost;
				}
			// These checks run in turn and each sets parentToReturnTo to this zone. After a
			// purchase, later blocks and the tag tests inside them see the destination, not the
			// source.
			if (drag.parentToReturnTo.tag == "Team")
			{
					drag.parentToReturnTo = transform;
					if (drag.parentToReturnTo.tag == "Inventory" && GameLogic.c_DB_PlayerTurn_1) {
							GameLogic.c_DeckPlayer_1.Remove (card.Card_ID);
							GameLogic.Bought_cards.Add (card.Card_ID);
					}
					if (drag.parentToReturnTo.tag == "Inventory" && GameLogic.c_DB_PlayerTurn_2) {
							GameLogic.c_DeckPlayer_2.Remove (card.Card_ID);
							GameLogic.Bought_cards2.Add (card.Card_ID);
					}
			}
			if (drag.parentToReturnTo.tag == "Inventory")
			{
					drag.parentToReturnTo = transform;
					// Dropping a bought card back on the Store refunds its cost.
					if (drag.parentToReturnTo.tag == "Store" && card.purchased) {
						GameObject.Find("UserInterface").GetComponent<CardShop>().money += card.Cost;
						if (GameLogic.c_DB_PlayerTurn_1) {
							GameLogic.Bought_cards.Remove (card.Card_ID);
						}
						if (GameLogic.c_DB_PlayerTurn_2) {
							GameLogic.Bought_cards2.Remove (card.Card_ID);
						}
					}
					if (drag.parentToReturnTo.tag == "Team") {
						card.used = true;
						if (GameLogic.c_DB_PlayerTurn_1) {
							GameLogic.c_DeckPlayer_1.Add (card.Card_ID);
							GameLogic.Bought_cards.Remove (card.Card_ID);
						}
						if (GameLogic.c_DB_PlayerTurn_2) {
							GameLogic.c_DeckPlayer_2.Add (card.Card_ID);
							GameLogic.Bought_cards2.Remove (card.Card_ID);
						}
					}
			}
		}
    }
}
