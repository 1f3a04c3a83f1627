/*
 * Keeps the saved coin total and two saved unlock flags for a scene-select screen, hides the price
 * markers of unlocked scenes, and routes button presses to scene loads. Awake has to run before
 * changeLev, because changeLev decides on the club and rooftop flags and the coins that Awake
 * fills from PlayerPrefs. The purchase callbacks add coins to the saved total and reload the menu
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class coinControl : MonoBehaviour
{
	public GameObject loading;

	public GameObject eithyc;

	public GameObject threec;

	public GameObject delmeplz;

	public GameObject notEnough;

	public int clubint;

	public int rooftopint;

	public bool club;

	public bool rooftop;

	public int coins;

	public void Awake()
	{
		// Missing keys read as 0, so a fresh install starts with no coins and both scenes locked.
		coins = PlayerPrefs.GetInt("coins");
		clubint = PlayerPrefs.GetInt("l1");
		rooftopint = PlayerPrefs.GetInt("l2");
		// Any stored value above 0 counts as unlocked, so both 1 and 2 unlock the scene.
		if (clubint > 0)
		{
			club = true;
			eithyc.SetActive(false);
		}
		if (rooftopint > 0)
		{
			rooftop = true;
			threec.SetActive(false);
		}
	}

	public void purchFail()
	{
		GameObject.Find("InfoBar").GetComponent<Text>().text = "Purchase failed";
	}

	public void purchaseYeah()
	{
		coins += 7777;
		PlayerPrefs.SetInt("coins", coins);
		print("coinsgot");
		Application.LoadLevel("menu");
	}

	public void purchaseNah()
	{
		print("p fail");
	}

	public void buyCoins(int amt)
	{
		coins += amt;
		PlayerPrefs.SetInt("coins", coins);
		Application.LoadLevel("menu");
	}

	public void changeLev(string name)
	{
		if (name == "coinMenu")
		{
			loading.SetActive(true);
			delmeplz.SetActive(false);
			Application.LoadLevel(name);
		}
		if (name == "DrunkScene2")
		{
			if (club)
			{
				loading.SetActive(true);
				delmeplz.SetActive(false);
				Application.LoadLevel(name);
			}
			else if (coins > 79)
			{
				// With 80 or more coins the flag is saved as 2, which the next Awake reads as
				// unlocked; the coin total is left unchanged here.
				PlayerPrefs.SetInt("l1", 2);
				loading.SetActive(true);
				delmeplz.SetActive(false);
				Application.LoadLevel(name);
			}
			else
			{
				// Reached when the scene is locked and coins are 79 or fewer, e.g. 50 coins shows
				// "Not enough coins! You have: 50".
				notEnough.GetComponent<Text>().text = "Not enough coins! You have: " + coins;
			}
		}
		if (name == "characterMenu")
		{
			loading.SetActive(true);
			delmeplz.SetActive(false);
			Application.LoadLevel(name);
		}
		if (name == "DrunkScene3")
		{
			if (rooftop)
			{
				loading.SetActive(true);
				delmeplz.SetActive(false);
				Application.LoadLevel(name);
			}
			else if (coins > 299)
			{
				// Same rule as the club scene, but the threshold is 300 coins.
				PlayerPrefs.SetInt("l2", 2);
				loading.SetActive(true);
				delmeplz.SetActive(false);
				Application.LoadLevel(name);
			}
			else
			{
				notEnough.GetComponent<Text>().text = "Not enough coins! You have: " + coins;
			}
		}
		if (name == "DrunkScene1")
		{
			loading.SetActive(true);
			delmeplz.SetActive(false);
			Application.LoadLevel(name);
		}
	}
}
