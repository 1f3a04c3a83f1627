/*
 * Turns the object about its vertical axis at 2 degrees per second while A or D is held.
 */
using UnityEngine;

public class cubeSpin : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.A))
		{
			transform.Rotate(Vector3.down, 2f * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.D))
		{
			transform.Rotate(Vector3.up, 2f * Time.deltaTime);
		}
	}
}
