using UnityEngine;
using UnityEngine.UI;

public class HeroName : MonoBehaviour 
{
    public bool c_IsPlayerHero;

	// Use this for initialization
	void Start () 
    {
        Text l_Text = GetComponent<Text>() as Text;
        l_Text.text = c_IsPlayerHero ? "Mage" : "King";
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
