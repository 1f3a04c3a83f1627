// Stand-ins for the ad services: each only says which ad it would show.
using UnityEngine;

public class adScript : MonoBehaviour
{
	public void showAd()
	{
		print("ad: interstitial");
	}

	public void showRewardAd()
	{
		print("ad: reward video");
	}
}

public class startAppStart : MonoBehaviour
{
	public void playReward()
	{
		print("ad: startApp reward video");
	}
}
