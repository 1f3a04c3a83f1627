/*
 * Destroys its object half a second after it starts.
 */
using UnityEngine;

public class effectscript : MonoBehaviour
{
	private void Start()
	{
		Invoke("killObj", 0.5f);
	}

	public void killObj()
	{
		Destroy(gameObject);
	}
}
