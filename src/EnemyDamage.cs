using UnityEngine;

public class EnemyDamage : MonoBehaviour {
	
	public GameObject player;
	public int damage;
	public int minDmg;
	public int maxDmg;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Playership");
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter ( Collider other )
	{
		if ( other.CompareTag("Player"))
		{
			// Integer Random.Range excludes maxDmg, so damage runs from minDmg to maxDmg - 1.
			damage = Random.Range(minDmg, maxDmg);
			player.GetComponent<ShipController>().integrity -= damage;
		}
		
	}
}
