using UnityEngine;
using UnityEngine.EventSystems;  // Required when using Event data.
using UnityEngine.UI;           // Required when Using UI elements.

public class ConfirmScript : MonoBehaviour, IPointerClickHandler
{
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Clicking anywhere on this object closes the confirm screen and clears the flag, so a new one
    /// can open.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Destroy(GameObject.Find("Confirm"));
        GameLogic.c_DB_IsConfirmScreenActive = false;
    }

    public void DestoryConfirmScreen() //destory subscreen
    {
        Debug.Log("Destroy");
        // This removes the parent as well, and clears the flag for the next card.
        Destroy(gameObject.transform.parent.gameObject);
        Destroy(gameObject);
        GameLogic.c_DB_IsConfirmScreenActive = false;


    }
    



}
