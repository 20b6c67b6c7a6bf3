/*
 * Scatters random asteroid prefabs in a cube around this object. It spawns one wave at Start if
 * startSpawn is set and, if respawn is set, another each time respawnTimer runs out, with the wave
 * optionally growing by spawnGrowthAmt. With respawnTime zero, a wave spawns every frame.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	public int spawnCount = 20;
	public float spawnRange = 300.0f;
	
	
	public GameObject[] roidPrefab;
	
	private Vector3 parentPosition;
	private Vector3 position;
	
	public int min;
	public int max;
	
	public bool startSpawn = true;
	
	public bool respawn;
	public float respawnTime;
	public float respawnTimer;
	public bool spawnGrowth;
	public int spawnGrowthAmt;
	
	// Use this for initialization
	void Start ()
	{
		parentPosition = transform.position;
		if (startSpawn)
		{
			objSpawn();
		}
		if(respawn)
		{
			respawnTimer = respawnTime;
		}
	}
	public void objSpawn()
	{
		for (int i =0; i < spawnCount; i++)
		{
			position = new Vector3(Random.Range(-spawnRange,spawnRange),Random.Range(-spawnRange,spawnRange),Random.Range(-spawnRange,spawnRange));
			position = position + parentPosition;
			// The integer Random.Range leaves out max, so min 0 and max 3 picks prefab 0, 1 or 2;
			// each axis offset lies within ±spawnRange of the object's position.
			GameObject myObj = Instantiate(roidPrefab[Random.Range(min,max)],position,Quaternion.identity) as GameObject;
		}
	
	}
	// Update is called once per frame
	void Update ()
	{
		parentPosition = transform.position;
		
		if (respawn)
		{
			if(respawnTimer > 0)
			{
				respawnTimer -= Time.deltaTime;
			}
			else
			{
				objSpawn();
				respawnTimer = respawnTime;
				if(spawnGrowth)
				{
					spawnCount += spawnGrowthAmt;
				}
			}
		}
	}
	
}
