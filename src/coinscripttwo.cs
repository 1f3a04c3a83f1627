/*
 * Shows the saved coin total on its Text component, refreshed once a second after a one-second
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class coinscripttwo : MonoBehaviour
{
	private void Start()
	{
		InvokeRepeating("coinss", 1f, 1f);
	}

	public void coinss()
	{
		gameObject.GetComponent<Text>().text = "Coins: " + PlayerPrefs.GetInt("coins");
	}
}
