/*
 * When an object tagged Player enters the trigger, adds this pickup's oxygen, ore and fuel to the
 * ShipController on the object named Playership, then destroys the pickup.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public GameObject player;
	public float oxygen;
	public float ore;
	public float fuel;
	
	public float SCoxygen;
	public float SCore;
	public float SCfuel;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Playership");
	    player.GetComponent<ShipController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter ( Collider other )
	{
		if ( other.CompareTag("Player"))
		{
			player.GetComponent<ShipController>().oxygen += oxygen;
			player.GetComponent<ShipController>().ore += ore;
			player.GetComponent<ShipController>().fuel += fuel;
			
			// Destroys the parent, so this collider sits on a child of the pickup object.
			Destroy( transform.parent.gameObject);
		}
		
	}
}
