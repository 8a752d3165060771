using UnityEngine;

public class TrailColorLerp : MonoBehaviour {

	public Color[] colors;
	private TrailRenderer trail;


	// Use this for initialization
	void Start () 
	{
		// Needs a TrailRenderer on the same GameObject. Otherwise trail is null.
		trail = GetComponent<TrailRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
