/*
 * Sets up a level: activates the character chosen in PlayerPrefs and wires it to the camera, the
 * scoring component and its ragdoll. startUp hides the title UI and flags the idle camera, which
 * then starts the player. With tutorial set, a chain of Invoke calls shows the tips in tuts one at
 * a time, then saves the tutorial as done and loads the first scene.
 */
using UnityEngine;

public class controlScript : MonoBehaviour
{
	public GameObject[] tuts;

	public GameObject idleCam;

	public GameObject gameCam;

	public GameObject player;

	public GameObject lockk;

	public GameObject watchVideo;

	public bool tutorial;

	public int lvl;

	public GameObject[] players;

	public int ClubUnlocked;

	public int RooftopUnlocked;

	public int ThirdUnlocked;

	public GameObject adObject;

	public GameObject mainCam;

	public GameObject[] ragdolls;

	public int adWatch;

	public void Awake()
	{
		// chosenChar indexes both players and ragdolls, so the two arrays need the same order and
		// at least chosenChar+1 entries; an unset key gives index 0.
		int chosenChar = PlayerPrefs.GetInt("chosenChar");
		players[chosenChar].SetActive(true);
		// Find only returns active objects, so this relies on the activated character being named
		// Player.
		player = GameObject.Find("Player");
		mainCam.GetComponent<cameraScript>().target = player.transform;
		gameObject.GetComponent<scoring>().player = player;
		player.GetComponent<playerScript>().ragdoll = ragdolls[chosenChar];
		adObject = GameObject.Find("AdObject");
	}

	public void playReward()
	{
		adObject.GetComponent<adScript>().showRewardAd();
	}

	public void playInter()
	{
		adObject.GetComponent<adScript>().showAd();
	}

	public void startGame()
	{
		startUp();
	}

	public void gomenu()
	{
		Application.LoadLevel("menu");
	}

	public void startUp()
	{
		if (tutorial)
		{
			// The tip delays run 2 s to the first tip, then 7, 7, 4, 7 and 5 s, so the tutorial
			// ends about 32 s after start.
			Invoke("BeginTutorial", 2f);
		}
		GameObject.Find("StartButton").SetActive(false);
		watchVideo.SetActive(false);
		GameObject.Find("Title").SetActive(false);
		Destroy(GameObject.Find("button1"));
		Destroy(GameObject.Find("button2"));
		idleCam.GetComponent<idleCam>().gameStarted = true;
	}

	public void BeginTutorial()
	{
		// The player is held kinematic while the first tip shows and is released from the second
		// tip on.
		player.GetComponent<Rigidbody>().isKinematic = true;
		foreach (GameObject tip in tuts)
		{
			tip.SetActive(false);
		}
		tuts[0].SetActive(true);
		Invoke("ShowSecondTip", 7f);
	}

	public void ShowSecondTip()
	{
		player.GetComponent<Rigidbody>().isKinematic = false;
		foreach (GameObject tip in tuts)
		{
			tip.SetActive(false);
		}
		tuts[1].SetActive(true);
		Invoke("ShowThirdTip", 7f);
	}

	public void ShowThirdTip()
	{
		player.GetComponent<Rigidbody>().isKinematic = false;
		foreach (GameObject tip in tuts)
		{
			tip.SetActive(false);
		}
		tuts[2].SetActive(true);
		Invoke("ShowFourthTip", 4f);
	}

	public void ShowFourthTip()
	{
		player.GetComponent<Rigidbody>().isKinematic = false;
		foreach (GameObject tip in tuts)
		{
			tip.SetActive(false);
		}
		tuts[3].SetActive(true);
		Invoke("ShowFifthTip", 7f);
	}

	public void ShowFifthTip()
	{
		player.GetComponent<Rigidbody>().isKinematic = false;
		foreach (GameObject tip in tuts)
		{
			tip.SetActive(false);
		}
		tuts[4].SetActive(true);
		Invoke("gohome", 5f);
	}

	public void gohome()
	{
		PlayerPrefs.SetInt("tuts", 1);
		Application.LoadLevel("DrunkScene1");
	}
}
