/*
 * A spinning coin pickup in three kinds: a plain coin that survives spawning only half the time, a
 * big coin worth ten, and one worth 300. On any collision it spawns the Effect prefab from
 * Resources and destroys itself. Only a collision with an object tagged Player credits coins,
 * through that object's playerScript.
 */
using UnityEngine;

public class coinScript : MonoBehaviour
{
	public AudioClip coinsound;

	public int coins;

	public bool bigcoin;

	public bool tcoin;

	public void Awake()
	{
		if (!bigcoin && !tcoin)
		{
			// The integer Random.Range excludes its upper bound, so roll is 0 to 3 and only 1 or 2
			// keep the coin: a 2 in 4 chance.
			int roll = Random.Range(0, 4);
			if (roll != 2 && roll != 1)
			{
				Destroy(gameObject);
			}
		}
	}

	private void Update()
	{
		transform.Rotate(-Vector3.left * Time.deltaTime * 90f);
	}

	public void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			if (tcoin)
			{
				coll.gameObject.GetComponent<playerScript>().addCoin300();
			}
			else if (bigcoin)
			{
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
				coll.gameObject.GetComponent<playerScript>().addCoin();
			}
			else
			{
				// Roll runs from 1 to 99: the 50 values from 50 to 99 give one coin, and the 49
				// values from 1 to 49 give five.
				int roll = Random.Range(1, 100);
				if (roll > 49)
				{
					coll.gameObject.GetComponent<playerScript>().addCoin();
				}
				else
				{
					coll.gameObject.GetComponent<playerScript>().addCoin();
					coll.gameObject.GetComponent<playerScript>().addCoin();
					coll.gameObject.GetComponent<playerScript>().addCoin();
					coll.gameObject.GetComponent<playerScript>().addCoin();
					coll.gameObject.GetComponent<playerScript>().addCoin();
				}
			}
		}
		GameObject effect = Instantiate(Resources.Load("Effect", typeof(GameObject))) as GameObject;
		effect.transform.position = gameObject.transform.position;
		Destroy(gameObject);
	}
}
