/*
 * After the object is clicked, it eases its x position each frame toward (128 + mouse x) / 128;
 * for example, a mouse x of 256 gives a target of 3.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    bool start = false;

	void Start () 
    {
	}
	
    void Update() 
    {
        if(start)
        {
            float newPos = transform.position.x + GameLogic.SmoothStepForDistance((128 + Input.mousePosition.x) / (128.0f), transform.position.x, 0.5f);
            transform.position = new Vector3(newPos, 0, 0);
        }
	}
    void OnMouseDown()
    {
        start = true;
    }
}
