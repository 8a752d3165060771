using UnityEngine;
 
public class BackgroundLayer : MonoBehaviour {
	
	void Start () {
		/* bad solution here but I needed the background layer to be invisible
		   for way too long, and it was hard to get directions in the code. here we are. */
		if(GameLogic.c_EnvironmentType != GameLogic.EnvironmentType.Jungle){
			this.transform.gameObject.SetActive(false);
		}
	}
	
	void Update () {
		
	}
}
