/*
 * A scene-select script that spends coins. goLevel buys level 2 or 3 when it is affordable and
 * saves the new total and flag, then loads the scene or reports that there are too few coins.
 * Start reads the saved coins and flags and hides each locked label whose flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelChange : MonoBehaviour
{
	public int RooftopUnlocked;

	public int ThirdUnlocked;

	public int coins;

	public GameObject loading;

	public GameObject stringText;

	public GameObject ClubText;

	public GameObject RooftopText;

	public void Start()
	{
		coins = PlayerPrefs.GetInt("coins");
		RooftopUnlocked = PlayerPrefs.GetInt("l2");
		ThirdUnlocked = PlayerPrefs.GetInt("l3");
		if (RooftopUnlocked > 0)
		{
			ClubText.SetActive(false);
		}
		if (ThirdUnlocked > 0)
		{
			RooftopText.SetActive(false);
		}
	}

	public void goLevel(int level)
	{
		if (level == 1)
		{
			Application.LoadLevel("DrunkScene1");
			loading.SetActive(true);
		}
		// Purchases run before the load checks, so one call can both buy and load; e.g. 300 coins
		// on level 3 leaves 0 and loads DrunkScene3.
		if (level == 3 && ThirdUnlocked != 1 && coins > 299)
		{
			coins -= 300;
			PlayerPrefs.SetInt("coins", coins);
			ThirdUnlocked = 1;
			PlayerPrefs.SetInt("l3", 1);
		}
		if (level == 2 && RooftopUnlocked != 1 && coins > 79)
		{
			coins -= 79;
			PlayerPrefs.SetInt("coins", coins);
			RooftopUnlocked = 1;
			PlayerPrefs.SetInt("l2", 1);
		}
		if (ThirdUnlocked == 1 && level == 3)
		{
			Application.LoadLevel("DrunkScene3");
			loading.SetActive(true);
		}
		if (ThirdUnlocked != 1 && level == 3)
		{
			stringText.GetComponent<Text>().text = "Not enough coins";
		}
		if (RooftopUnlocked == 1 && level == 2)
		{
			Application.LoadLevel("DrunkScene2");
			loading.SetActive(true);
		}
		if (RooftopUnlocked != 1 && level == 2)
		{
			stringText.GetComponent<Text>().text = "Not enough coins";
		}
	}
}
