/*
 * Shows the current action points as "ACP: n", flashing green or red on a change and fading back
 * to the original color in Update. It refreshes on every turn switch and on UpdateActionPoints.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroActionPoints : MonoBehaviour 
{
    public Color c_UpdateNegativeColor = new Color(1.0f, 0.0f, 0.0f);
    public Color c_UpdatePositiveColor = new Color(0.0f, 1.0f, 0.0f);

    private bool c_IsUpdatingColor = false;
    private bool c_IsUpdatingPositive;
    private Color c_NormalColor;
    private Text c_Text;

	// Use this for initialization
	void Start () 
    {
        c_Text = GetComponent<Text>();
        c_NormalColor = c_Text.color;
        // UpdateSelf reads the number back by skipping the five-character prefix.
        c_Text.text = "ACP: " + GameLogic.c_CurrentActionPoints;

        GameEvents.SwitchTurns += SwitchTurns;
        GameEvents.UpdateActionPoints += UpdateSelf;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(c_IsUpdatingColor)
        {
            Color l_UpdateTo = c_IsUpdatingPositive ? c_UpdatePositiveColor : c_UpdateNegativeColor;
            Color l_NewColor = c_Text.color;
            // Each channel steps by (normal - current) * 3 * deltaTime until
            // SmoothStepForDistance's snap makes it equal to the normal color.
            l_NewColor.r += GameLogic.SmoothStepForDistance(c_NormalColor.r - l_UpdateTo.r, c_NormalColor.r - l_UpdateTo.r - (c_NormalColor.r - l_NewColor.r), 1.0f);
            l_NewColor.g += GameLogic.SmoothStepForDistance(c_NormalColor.g - l_UpdateTo.g, c_NormalColor.g - l_UpdateTo.g - (c_NormalColor.g - l_NewColor.g), 1.0f);
            l_NewColor.b += GameLogic.SmoothStepForDistance(c_NormalColor.b - l_UpdateTo.b, c_NormalColor.b - l_UpdateTo.b - (c_NormalColor.b - l_NewColor.b), 1.0f);
            c_Text.color = l_NewColor;
            
            if(l_NewColor == c_NormalColor)
                c_IsUpdatingColor = false;
        }
	}

    void SwitchTurns()
    {
        UpdateSelf();
    }

    void UpdateSelf()
    {
        int l_NewActionPoints = GameLogic.c_CurrentActionPoints;
        int l_CurrentPoints = int.Parse(c_Text.text.Substring(5));
        if(l_NewActionPoints > l_CurrentPoints)
        {
            c_Text.color = c_UpdatePositiveColor;
            c_IsUpdatingPositive = true;
        }
        else if(l_NewActionPoints < l_CurrentPoints)
        {
            c_Text.color = c_UpdateNegativeColor;
            c_IsUpdatingPositive = false;   
        }
        else
            return;

        c_Text.text = "ACP: " + l_NewActionPoints;
        c_IsUpdatingColor = true;
    }
}
