/*
 * Reloads the current scene three seconds after Awake, but destroys itself first if more than one
 * object is tagged ragDoll.
 */
using UnityEngine;

public class ragdollScript : MonoBehaviour
{
	public void Awake()
	{
		if (GameObject.FindGameObjectsWithTag("ragDoll").Length > 1)
		{
			Destroy(gameObject);
		}
		Invoke("restartFunc", 3f);
	}

	public void restartFunc()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
