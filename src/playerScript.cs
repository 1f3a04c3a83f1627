/*
 * Drives the player body. FixedUpdate pushes it forward once the game starts and caps its speed.
 * Collisions, sorted by tag, change the drunk level held by the scoring component on control,
 * change the saved coin total, or end the run. Each coin method rereads PlayerPrefs before
 * changing the total, so the coins field only mirrors the last saved value. A wall hit or a drunk
 * level over 99 spawns the ragdoll and destroys the player, and the deadcount key counts wall
 * deaths across scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerScript : MonoBehaviour
{
	public float walkSpeed;

	public GameObject control;

	public AudioClip coinsound;

	public AudioClip foodSound;

	public bool keyPause;

	public float tiltAmount;

	public bool addFloat;

	public float angleY;

	public AudioClip breakGlass;

	public AudioClip pukesound;

	public GameObject ragdoll;

	public int drunklvl;

	public int coins;

	public bool gameStarted;

	public bool primed;

	public bool canPrime;

	public int deadCount;

	public float maxSpeed = 4f;

	public void Awake()
	{
		// deadCount survives scene reloads through PlayerPrefs and is reset to 0 on the third wall
		// death.
		deadCount = PlayerPrefs.GetInt("deadcount");
		canPrime = true;
		keyPause = false;
		InvokeRepeating("pickStumble", 0f, 3.5f);
		addFloat = true;
		// Objects the player touches are later moved to layer 9, so after that they stop colliding
		// with anything on layer 0.
		Physics.IgnoreLayerCollision(0, 9);
	}

	public void minusCoin()
	{
		if (Application.loadedLevelName != "tutorial")
		{
			if (PlayerPrefs.HasKey("coins"))
			{
				coins = PlayerPrefs.GetInt("coins");
			}
			else
			{
				// A missing key seeds the total at 5 before the change, and either way the field
				// is then reread from PlayerPrefs.
				coins = 5;
				PlayerPrefs.SetInt("coins", 5);
			}
			coins = PlayerPrefs.GetInt("coins");
			// The total never drops below zero: 0 stays 0, and 3 becomes 2.
			if (coins > 0)
			{
				coins--;
			}
			PlayerPrefs.SetInt("coins", coins);
			GameObject.Find("EditText").GetComponent<Text>().text = "Coins: " + coins;
		}
	}

	public void addCoin()
	{
		if (Application.loadedLevelName != "tutorial")
		{
			if (PlayerPrefs.HasKey("coins"))
			{
				coins = PlayerPrefs.GetInt("coins");
			}
			else
			{
				coins = 5;
				PlayerPrefs.SetInt("coins", 5);
			}
			coins = PlayerPrefs.GetInt("coins");
			coins++;
			PlayerPrefs.SetInt("coins", coins);
			GameObject.Find("EditText").GetComponent<Text>().text = "Coins: " + coins;
			control.GetComponent<AudioSource>().PlayOneShot(coinsound);
		}
	}

	/// <summary>
	/// Unlike addCoin, this also runs in the tutorial scene.
	/// </summary>
	public void addCoin300()
	{
		if (PlayerPrefs.HasKey("coins"))
		{
			coins = PlayerPrefs.GetInt("coins");
		}
		else
		{
			coins = 5;
			PlayerPrefs.SetInt("coins", 5);
		}
		coins = PlayerPrefs.GetInt("coins");
		coins += 300;
		PlayerPrefs.SetInt("coins", coins);
		GameObject.Find("EditText").GetComponent<Text>().text = "Coins: " + coins;
		control.GetComponent<AudioSource>().PlayOneShot(coinsound);
	}

	public void pickStumble()
	{
		addFloat = true;
	}

	public void fixKeypause()
	{
		keyPause = false;
	}

	public void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "end")
		{
			Application.LoadLevel("coinScene");
		}
		if (coll.gameObject.tag == "puke")
		{
			// Lowers drunk by 50 with no clamp, unlike the burger case, so 25 becomes -25.
			drunklvl = control.GetComponent<scoring>().drunk;
			drunklvl -= 50;
			control.GetComponent<scoring>().drunk = drunklvl;
			control.GetComponent<AudioSource>().PlayOneShot(pukesound);
		}
		if (coll.gameObject.tag == "burger")
		{
			drunklvl = control.GetComponent<scoring>().drunk;
			drunklvl -= 35;
			// Clamps at 0: drunk 25 minus 35 gives -10, which is stored as 0.
			if (drunklvl < 1)
			{
				drunklvl = 0;
			}
			control.GetComponent<scoring>().drunk = drunklvl;
			control.GetComponent<AudioSource>().PlayOneShot(foodSound);
			Destroy(coll.gameObject);
		}
		if (coll.gameObject.tag == "bot")
		{
			minusCoin();
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			drunklvl = control.GetComponent<scoring>().drunk;
			drunklvl += 10;
			// Drunk reaching 100 or more ends the run, e.g. 95 + 10 = 105. Destroy takes effect at
			// the end of the frame, so the rest of this block still runs.
			if (drunklvl > 99)
			{
				dead();
			}
			control.GetComponent<scoring>().drunk = drunklvl;
			coll.gameObject.GetComponent<Animator>().Play("stumble");
			// Only bots whose botScript has sitter set are lowered by 0.2 units.
			if (coll.gameObject.GetComponent<botScript>() != null && coll.gameObject.GetComponent<botScript>().sitter)
			{
				Vector3 position = coll.gameObject.transform.position;
				position.y -= 0.2f;
				coll.gameObject.transform.position = position;
			}
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
		if (coll.gameObject.tag == "object")
		{
			minusCoin();
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			// direction is negated here and negated again below, so the push points from the
			// player toward the contact point, with a force of 60 and a torque of 50 along that
			// line.
			Vector3 direction = coll.contacts[0].point - transform.position;
			direction = -direction.normalized;
			coll.gameObject.GetComponent<Rigidbody>().AddForce(-direction * 60f);
			coll.gameObject.GetComponent<Rigidbody>().AddTorque(-direction * 50f);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			control.GetComponent<AudioSource>().PlayOneShot(breakGlass);
		}
		if (coll.gameObject.tag == "wall")
		{
			print("wallhit");
			minusCoin();
			GameObject.Find("Main Camera").GetComponent<cameraScript>().dead = true;
			Instantiate(ragdoll, transform.position, transform.rotation);
			deadCount++;
			// On the third wall death, outside the tutorial scene, playReward is called on the
			// component found by name, and the counter restarts at 0; earlier deaths are only
			// saved.
			if (deadCount == 3)
			{
				if (Application.loadedLevelName != "tutorial")
				{
					print("dedddd");
					GameObject.Find("startApp").GetComponent<startAppStart>().playReward();
				}
				PlayerPrefs.SetInt("deadcount", 0);
			}
			else
			{
				PlayerPrefs.SetInt("deadcount", deadCount);
			}
			Destroy(gameObject);
		}
		else
		{
			// Every collision that is not a wall moves the other object to layer 9.
			coll.gameObject.layer = 9;
		}
	}

	public void fixPrime()
	{
		canPrime = true;
	}

	public void dead()
	{
		minusCoin();
		GameObject.Find("Main Camera").GetComponent<cameraScript>().dead = true;
		Instantiate(ragdoll, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	private void FixedUpdate()
	{
		drunklvl = control.GetComponent<scoring>().drunk;
		// Caps speed at maxSpeed (4 by default) and keeps the direction: a speed of 6 is scaled
		// down to 4.
		if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
		{
			gameObject.GetComponent<Rigidbody>().velocity = gameObject.GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
		}
		// rotation.y is the quaternion's y component, not an angle in degrees.
		angleY = gameObject.transform.rotation.y;
		if (gameStarted)
		{
			gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1f);
		}
	}
}
