/*
 * Reveals the coin, starts its tapping round through IStart, then removes this object.
 */
using UnityEngine;

public class texts : MonoBehaviour {

	public GameObject coin;
	public void DestroySelf ()
	{
		coin.SetActive(true);
		coin.GetComponent<tapper>().IStart ();
		Destroy (gameObject);
	}
}
