/*
 * Coin-tapping round started by IStart. While the countdown runs, each click plays a sound, speeds
 * the coin's spin and scores a point. At zero, the score is added to the stored coins and level 0
 * loads three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class tapper : MonoBehaviour {

	public GameObject timer;
	public GameObject scoreO;
	public AudioClip coinget;
	public float speed;
	public GameObject amountWon;
	public int timerN=6;
	public int score;
	public bool canTap;
	// Use this for initialization
	public void IStart () 
	{
		speed = 30f;
		timer.GetComponent<Text> ().text = timerN.ToString ();
		// Runs once a second after a one-second delay, so a timerN of 6 ends the round after six
		// seconds.
		InvokeRepeating ("countdown", 1, 1);
		canTap = true;

	}
	
	// Update is called once per frame
	public void Update ()
	{
		transform.Rotate(-Vector3.up *Time.deltaTime *speed);
		if(canTap == true)
		{
		if(Input.GetMouseButtonDown(0))
		{
			gameObject.GetComponent<AudioSource> ().PlayOneShot (coinget);
				// Each tap adds 40 degrees per second to the spin rate.
				speed = speed + 40;
				score++;
				scoreO.GetComponent<Text> ().text = score.ToString ();
				scoreO.GetComponent<Animator> ().Play ("fastpulse");
		}
	}
	}
	public void countdown()
	{
		timerN--;
		timer.GetComponent<Text> ().text = timerN.ToString ();
		if(timerN < 1)
		{
			CancelInvoke ("countdown");
			scoreO.GetComponent<Text> ().text = string.Empty;
			timer.GetComponent<Text> ().text = string.Empty;
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
				canTap = false;
				amountWon.SetActive (true);
				amountWon.GetComponent<Text>().text = score + " coins won!";
				int coins = PlayerPrefs.GetInt("coins");
				coins = coins + score;
				PlayerPrefs.SetInt("coins",coins);
				Invoke ("LoadNextLevel", 3f);
			
		}
	}
	public void LoadNextLevel()
	{
		Application.LoadLevel (0);	
	}
}
