/*
 * Asteroid or debris rock that Setup launches with a force and torque. It loses health when hit by
 * bullets, the player, other rocks or anything else. Once out of health, a full asteroid spawns
 * debris before it is removed. A rock that drifts off screen is also removed.
 */
using UnityEngine;
using System.Collections;

namespace SimpleHealthBar_SpaceshipExample
{
	public class AsteroidController : MonoBehaviour
	{

		Rigidbody myRigidbody;
		/// <summary>
		/// Stays false for a short grace period after Setup, so a fresh rock is neither culled off
		/// screen nor hurt by other rocks or objects; bullets and the player still damage it.
		/// </summary>
		bool canDestroy = false;

		/// <summary>
		/// Guards Explode so debris is spawned at most once.
		/// </summary>
		bool isDestroyed = false;
		public bool isDebris;
		public float health;
		public float maxHealth;
		public void Setup (Vector3 force, Vector3 torque)
		{
			myRigidbody = GetComponent<Rigidbody> ();
			myRigidbody.AddForce (force);
			myRigidbody.AddTorque (torque);

			// Debris gets a 0.25 s grace period and full asteroids get 1 s.
			StartCoroutine (DelayInitialDestruction (isDebris == true ? 0.25f : 1f));
		}

		IEnumerator DelayInitialDestruction (float delayTime)
		{
			yield return new WaitForSeconds (delayTime);
			canDestroy = true;
		}

		void Update ()
		{
			// The bounds are 1.3 times the camera's half-extents; for example, size 5 and aspect
			// 1.6 give |x| > 10.4 or |z| > 6.5.
			if (Mathf.Abs (transform.position.x) > Camera.main.orthographicSize * Camera.main.aspect * 1.3f ||
			   Mathf.Abs (transform.position.z) > Camera.main.orthographicSize * 1.3f)

				if (canDestroy) {
					Destroy (gameObject);
				}


		}

		void OnCollisionEnter (Collision theCollision)
		{

			if (theCollision.gameObject.name == "Bullet") {

				Destroy (theCollision.gameObject);
				TakeDamage (20);
				if (health <= 0f) {
					GameManager.Instance.ModifyScore (isDebris == true ? "Debris" : "Asteroid");

				} else {
					GameManager.Instance.ModifyScore (string.Empty);
				}
			} else if (theCollision.gameObject.name == "Player") {
				theCollision.gameObject.GetComponent<PlayerHealth> ().TakeDamage (20);
				TakeDamage (50);
			} else if (theCollision.gameObject.GetComponent<AsteroidController> () != null) {
				AsteroidController ac = theCollision.gameObject.GetComponent<AsteroidController> ();

				if (canDestroy && ac.isDebris == false) {
					TakeDamage (50);
				} else if (canDestroy && ac.isDebris == true) {
					TakeDamage (10);
				}
			} else if (canDestroy) {
				TakeDamage (50);
			}
			// Every collision spawns an explosion at the other object's position.
			GameManager.Instance.SpawnExplosion (theCollision.transform.position);
		}

		void Explode ()
		{
			if (isDestroyed) {
				return;
			}

			isDestroyed = true;

			GameManager.Instance.SpawnDebris (transform.position);
			Destroy (gameObject);
		}

		void TakeDamage (int damage)
		{
			health -= damage;

			if (health <= 0f) {
				health = 0;
				Death ();
			}
		}

		void Death ()
		{
			if (isDebris == false) {
				Explode ();
			} else {
				Destroy (gameObject);
			}
		}


	}
}
