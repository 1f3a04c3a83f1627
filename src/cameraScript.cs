using UnityEngine;

public class cameraScript : MonoBehaviour
{
	public Transform target;

	public bool dead;

	private Vector3 offset;

	private void Start()
	{
		// The camera keeps the offset it has from the player when the run begins.
		offset = transform.position - target.position;
	}

	private void LateUpdate()
	{
		// Once the player is dead the camera stays where it is.
		if (!dead)
		{
			transform.position = target.position + offset;
		}
	}
}
