/*
 * Shows the loading object, then loads the scene named by the caller.
 */
using UnityEngine;

public class levelSwitch : MonoBehaviour
{
	public GameObject loading;

	public void changeLevel(string which)
	{
		loading.SetActive(true);
		Application.LoadLevel(which);
	}
}
