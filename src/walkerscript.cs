/*
 * Moves forward at half a unit per second and turns to face the other way when it hits anything
 * tagged wall or object.
 */
using UnityEngine;

public class walkerscript : MonoBehaviour {
	
	public Quaternion targetRotation;
	
	// Update is called once per frame
	void Update () 	
	{
		transform.Translate(Vector3.forward * Time.deltaTime/2);
	}

	public void OnCollisionEnter (Collision coll)
	{
		print ("wowwww");
		if(coll.gameObject.tag=="wall" || coll.gameObject.tag=="object")
		{
		
			TurnAround ();
		}
	}
	public void TurnAround()
	{
		print ("hitt");
		targetRotation= Quaternion.LookRotation(-transform.forward, Vector3.up);
		// A Slerp factor of 1 returns the target rotation, so the turn is instant.
		transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 1);
	}
}
