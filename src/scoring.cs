/*
 * Holds the drunk level, set to 25 on Start, and redraws drunkBar every frame against a maximum of
 * 100.
 */
using UnityEngine;

public class scoring : MonoBehaviour
{
	public SimpleHealthBar drunkBar;

	public int drunk;

	public GameObject player;

	public void Awake()
	{
		player = GameObject.Find("Player");
	}

	private void Start()
	{
		drunk = 25;
	}

	private void Update()
	{
		drunkBar.UpdateBar(drunk, 100f);
	}
}
