/*
 * Spawns one random prefab from obstacles at its own position on Awake, so obstacles needs at
 * least one entry.
 */
using UnityEngine;

public class spawnBox : MonoBehaviour
{
	public GameObject[] obstacles;

	public void Awake()
	{
		spawnIt();
	}

	private void StartSpawn()
	{
		InvokeRepeating("spawnIt", 2f, 10f);
	}

	public void spawnIt()
	{
		Instantiate(obstacles[Random.Range(0, obstacles.Length)], transform.position, Quaternion.identity);
	}
}
