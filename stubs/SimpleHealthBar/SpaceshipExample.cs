// Stand-ins for the Simple Health Bar asset's spaceship example: the game manager and the ship's health.
using UnityEngine;

namespace SimpleHealthBar_SpaceshipExample
{
	/// <summary>
	/// Keeps the example's score, spawns an explosion and three debris copies, and destroys the
	/// player when its health reaches zero.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		public static GameManager Instance;
		public GameObject explosion;
		public GameObject debris;
		public int score;

		void Awake()
		{
			Instance = this;
		}

		public void ModifyScore(string kind)
		{
			score += kind == "Asteroid" ? 100 : kind == "Debris" ? 25 : 10;
			print("score " + score);
		}

		public void SpawnExplosion(Vector3 position)
		{
			Instantiate(explosion, position, Quaternion.identity);
		}

		public void SpawnDebris(Vector3 position)
		{
			for (int i = 0; i < 3; i++)
			{
				var piece = (GameObject)Instantiate(debris, position, Quaternion.identity);
				Vector3 direction = new Vector3(Random.Range(-10, 11), 0f, Random.Range(-10, 11)).normalized;
				piece.GetComponent<AsteroidController>().Setup(direction * 200f, Vector3.up * Random.Range(-50, 51));
			}
		}
	}

	public class PlayerHealth : MonoBehaviour
	{
		public SimpleHealthBar healthBar;
		public float maxHealth = 100f;
		public float health = 100f;

		public void TakeDamage(int damage)
		{
			health -= damage;
			if (health < 0f)
			{
				health = 0f;
			}
			healthBar.UpdateBar(health, maxHealth);
			if (health == 0f)
			{
				Destroy(gameObject);
			}
		}
	}
}
