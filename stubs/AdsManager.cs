// Stand-in for the ad service: reaches no ad network, only logs that an interstitial was requested.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	private static AdsManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public static AdsManager instance
	{
		get
		{
			return Instance;
		}
	}

	public void RequestInterstitial()
	{
		Debug.Log ("Interstitial requested");
	}
}
