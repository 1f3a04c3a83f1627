/*
 * Walks back and forth between points[0] and points[1] at half a unit per second, always facing
 * its current target.
 */
using UnityEngine;

public class walkscr : MonoBehaviour {

	public Transform[] points;
	public Transform target;

	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.MoveTowards (transform.position, target.position, 1*Time.deltaTime/2);
		transform.LookAt (target.position);
		if(Vector3.Distance(transform.position, target.position) < 0.001f)
		{
			if(target==points[0])
			{
				target = points[1];
			}
			else target = points[0];
		}
	}
}
