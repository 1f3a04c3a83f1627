/*
 * Jumps to DrunkScene1 when a tuts preference exists; otherwise it hides itself.
 */
using UnityEngine;

public class TutorialStarter : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.HasKey("tuts")==true)
		{
			Application.LoadLevel ("DrunkScene1");
		}
		else gameObject.SetActive (false);
	}
}
