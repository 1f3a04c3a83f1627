/*
 * Hides its mesh when it starts, while the object itself stays active.
 */
using UnityEngine;

public class pointscript : MonoBehaviour
{
	private void Start()
	{
		gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
}
