/*
 * Waits until gameStarted is set, then plays the player's walk animation, enables the game camera,
 * starts the player and destroys itself, so this hand-off runs once.
 */
using UnityEngine;

public class idleCam : MonoBehaviour
{
	public bool gameStarted;

	public float dist;

	private void Update()
	{
		if (gameStarted)
		{
			print("go");
			GameObject.Find("Control").GetComponent<controlScript>().player.GetComponent<Animator>().Play("walk");
			GameObject.Find("Control").GetComponent<controlScript>().gameCam.GetComponent<Camera>().enabled = true;
			GameObject.Find("Control").GetComponent<controlScript>().player.GetComponent<playerScript>().gameStarted = true;
			Destroy(gameObject);
		}
	}
}
