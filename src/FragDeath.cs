/*
 * Gives a fragment a random uniform scale and lifetime on start, then shrinks it and its trail
 * each frame until the lifetime runs out and the object is destroyed.
 */
using UnityEngine;

public class FragDeath : MonoBehaviour {
	
	public float lifeTime;
	public float MinLifeTime = 1.0f;
	
	public float MinSize = 0.2f;
		
	public float MaxLifeTime = 3.0f;
	
	public float MaxSize = 3f;
	
	public float randomSize;
	
	// Use this for initialization
	void Start () {
		randomSize = Random.Range(MinSize, MaxSize);
		lifeTime = Random.Range(MinLifeTime, MaxLifeTime);
		transform.localScale = new Vector3 (randomSize, randomSize,randomSize);
		transform.gameObject.GetComponent<TrailRenderer>().startWidth *= randomSize;
	}
	
	// Update is called once per frame
	void Update () {
		lifeTime -= Time.deltaTime;
		
		if(lifeTime <= 0.0f)
		{
			Destroy(transform.gameObject);	
		}
		// Shrinks 0.5 units per second, so a fragment of size 2 reaches zero after 4 seconds.
		transform.localScale -= new Vector3(0.5f,0.5f,0.5f)*Time.deltaTime;
		
		transform.gameObject.GetComponent<TrailRenderer>().startWidth -= .5f * Time.deltaTime;
	}
}
