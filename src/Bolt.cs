using UnityEngine;

/// <summary>
/// Bolts only react to colliders tagged Enemy; anything else passes through.
/// </summary>
public class Bolt : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter ( Collider other )
	{
		if (other.CompareTag("Enemy"))
		{
			// The enemy must carry both Spawn and Spawn_1, since objSpawn runs on each before the
			// enemy is destroyed.
			other.GetComponent<Spawn>().objSpawn();
			other.GetComponent<Spawn_1>().objSpawn();
			Destroy(other.gameObject);
			Destroy(gameObject);	
		}
	}
}
