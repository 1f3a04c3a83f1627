/*
 * Moves its object backward along its own forward axis at half a unit per second.
 */
using UnityEngine;

public class moveScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		transform.Translate(-Vector3.forward * Time.deltaTime * 0.5f);
	}
}
