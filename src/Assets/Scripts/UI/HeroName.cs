using UnityEngine;
using UnityEngine.UI;

public class HeroName : MonoBehaviour 
{
    public bool c_IsPlayerHero;

	// Use this for initialization
	void Start () 
    {
        // The player is the Mage and the opponent the King. UIControl uses the same names for the
        // winner.
        GetComponent<Text>().text = c_IsPlayerHero ? "Mage" : "King";
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
