/*
 * Spawns a windZonePrefab copy every interval seconds at a random point in a box of zoneSize
 * centred on this object. Each copy is destroyed after lifeTime.
 */
using UnityEngine;

public class WindTrailZone : MonoBehaviour 
{
	public Vector3 zoneSize;
	public GameObject windZonePrefab;
	public float interval;
	public float lifeTime;
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating ("SpawnWindTrail", 0.0f, interval);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void SpawnWindTrail()
	{		
		if (windZonePrefab == null)
		{
			return;
		}
		GameObject obj = Instantiate (windZonePrefab);
		obj.transform.position = RandomInZone();
		Destroy (obj, lifeTime);
	}

	Vector3 RandomInZone()
	{
		// Halving the range keeps points inside the full-size box that the gizmo draws. A
		// zoneSize.x of 10 gives x within ±5.
		return transform.position + new Vector3
			(Random.Range (-zoneSize.x, zoneSize.x),
		Random.Range (-zoneSize.y, zoneSize.y),
		Random.Range (-zoneSize.z, zoneSize.z)) / 2;
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireCube (transform.position, zoneSize);
	}
}
