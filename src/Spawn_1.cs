/*
 * Places spawnCount random prefab copies within ±spawnRange on each axis around this object, at
 * Start when startSpawn is set. With respawn on, Update counts respawnTimer down and spawns
 * another wave at zero, then resets it, optionally adding spawnGrowthAmt to later waves.
 */
using UnityEngine;

public class Spawn_1 : MonoBehaviour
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
			// The integer overload of Random.Range leaves out max, so the index runs from min to
			// max minus one.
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
