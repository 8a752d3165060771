/*
 * Lets a shop UI card be dragged between dropzones, or clicked to move it between store, inventory
 * and team slots. Dragging only repositions the card and remembers its parent at drag start. At
 * drag end the card is reparented to whatever parentToReturnTo holds then, which Dropzone.OnDrop
 * replaces on an accepted drop. A click first derives the card's state from its parent's tag. It
 * then either asks the CardScript to confirm a store purchase or runs SortCards, which moves the
 * card to a slot chosen by its rank and updates GameLogic's deck and bought lists and the shop's
 * money.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Draggable : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

	/// <summary>
	/// Parent at drag start; OnEndDrag reparents to it, so a drop that does not replace it sends
	/// the card back where it came from.
	/// </summary>
	public Transform parentToReturnTo = null;
	/// <summary>
	/// CardScript on the same object, cached in Start, which CheckParent and SortCards read and
	/// write.
	/// </summary>
	private CardScript cs;

    private static Dictionary<string, int> cardCounts;

    // Use this for initialization
    void Start () {
		cs = GetComponent<CardScript> ();
    }

	public void OnPointerClick (PointerEventData eventData){
		CheckParent ();
		// Store cards go through the CardScript's purchase confirmation, while inventory and team
		// cards are sorted directly.
		if (transform.parent.tag == "Store") {
			gameObject.GetComponent<CardScript> ().SpawnConfirm ();
		}
		if (transform.parent.tag == "Inventory") {
			SortCards ();
		} 
		else if (transform.parent.tag == "Team") {
			SortCards ();
		}
	}

	public void OnBeginDrag (PointerEventData eventData){
		parentToReturnTo = transform.parent;
	}

	public void OnDrag (PointerEventData eventData){
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData){
		// The event system delivers OnDrop before OnEndDrag, so a Dropzone that accepted the card
		// has already set parentToReturnTo to itself.
		transform.SetParent (parentToReturnTo);
	}

	/// <summary>
	/// Maps the parent's tag to a CardScript state: Team gives Used, Inventory gives Inventory and
	/// Store gives Store. Any other tag only logs and leaves the state unchanged.
	/// </summary>
	public void CheckParent(){

		switch (cs.transform.parent.tag) 
		{
		case "Team":
			cs.state = CardScript.CardState.Used;
			break;

		case "Inventory":
			cs.state = CardScript.CardState.Inventory;
			break;

		case "Store":
			cs.state = CardScript.CardState.Store;
			break;
		
		default:
			Debug.Log("Something is wrong");
			break;
		}
	} 

	/// <summary>
	/// Moves the card by its state and rank. Rank N from 1 to 5 uses Slot_N and InventorySlot_N,
	/// rank 6 uses the trap slots, and any other rank only logs. The state is not changed here, so
	/// at most one of the three state branches runs per call.
	/// </summary>
	public void SortCards(){
		Debug.Log(gameObject.transform.parent.childCount);
		switch (cs.RankNumber) {
		case 1:
			// Inventory to team happens only while the shop is closed. The id is added to the deck
			// and removed from the bought list of each player whose turn flag is set, so both
			// players' lists change if both flags are true.
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
					transform.SetParent (GameObject.Find ("Slot_1").transform);
						if (GameLogic.c_DB_PlayerTurn_1) {
							GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
							GameLogic.Bought_cards.Remove (cs.Card_ID);
						}
						if (GameLogic.c_DB_PlayerTurn_2) {
							GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
							GameLogic.Bought_cards2.Remove (cs.Card_ID);
						}
			}
			if (cs.state == CardScript.CardState.Store) {
				// A purchase needs money at least equal to the cost: with 10 money and cost 4 the
				// card moves to the inventory slot and 6 remains, while with 3 money nothing
				// happens.
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_1").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			// Team to inventory reverses the deck move: the id leaves the deck and goes back to
			// the bought list.
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_1").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}
			break;
			
		// Ranks 2 to 5 repeat rank 1 with their own numbered slots.
		case 2:
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
				transform.SetParent (GameObject.Find ("Slot_2").transform);
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
						GameLogic.Bought_cards.Remove (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
						GameLogic.Bought_cards2.Remove (cs.Card_ID);
					}
			}
			if (cs.state == CardScript.CardState.Store) {
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_2").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_2").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}			
			break;
			
		case 3:
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
				transform.SetParent (GameObject.Find ("Slot_3").transform);
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
						GameLogic.Bought_cards.Remove (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
						GameLogic.Bought_cards2.Remove (cs.Card_ID);
					}
			}
			if (cs.state == CardScript.CardState.Store) {
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_3").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_3").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}			
			break;
			
		case 4:
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
				transform.SetParent (GameObject.Find ("Slot_4").transform);
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
						GameLogic.Bought_cards.Remove (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
						GameLogic.Bought_cards2.Remove (cs.Card_ID);
					}
			}
			if (cs.state == CardScript.CardState.Store) {
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_4").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_4").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}			
			break;
			
		case 5:
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
				transform.SetParent (GameObject.Find ("Slot_5").transform);
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
						GameLogic.Bought_cards.Remove (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
						GameLogic.Bought_cards2.Remove (cs.Card_ID);
					}
			}
			if (cs.state == CardScript.CardState.Store) {
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_5").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_5").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}			
			break;

		// Rank 6 uses the trap slots instead of numbered ones.
		case 6:
			if (cs.state == CardScript.CardState.Inventory && !CardShop.IsShopOpen) {
				transform.SetParent (GameObject.Find ("Slot_trap").transform);
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.c_DeckPlayer_1.Add (cs.Card_ID);
						GameLogic.Bought_cards.Remove (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.c_DeckPlayer_2.Add (cs.Card_ID);
						GameLogic.Bought_cards2.Remove (cs.Card_ID);
					}
			}
			if (cs.state == CardScript.CardState.Store) {
				if (GameObject.Find ("UserInterface").GetComponent<CardShop> ().money >= cs.Cost) {
					cs.purchased = true;
					if (GameLogic.c_DB_PlayerTurn_1) {
						GameLogic.Bought_cards.Add (cs.Card_ID);
					}
					if (GameLogic.c_DB_PlayerTurn_2) {
						GameLogic.Bought_cards2.Add (cs.Card_ID);
					}
					transform.SetParent (GameObject.Find ("InventorySlot_trap").transform);
					GameObject.Find ("UserInterface").GetComponent<CardShop> ().money -= cs.Cost;
				}
			}
			if (cs.state == CardScript.CardState.Used) {
				transform.SetParent (GameObject.Find ("InventorySlot_trap").transform);
				if (GameLogic.c_DB_PlayerTurn_1) {
					GameLogic.c_DeckPlayer_1.Remove (cs.Card_ID);
					GameLogic.Bought_cards.Add (cs.Card_ID);
				}
				if (GameLogic.c_DB_PlayerTurn_2) {
					GameLogic.c_DeckPlayer_2.Remove (cs.Card_ID);
					GameLogic.Bought_cards2.Add (cs.Card_ID);
				}
			}
			break;
			
		// An unknown rank leaves the card where it is, but the fade below still runs.
		default:
			Debug.Log("Something is wrong");
			break;
		}
        // Alpha is set to zero before FadeIn so the card starts fully transparent, whether or not
        // it moved.
        cs.gameObject.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        cs.FadeIn();
    }
}
