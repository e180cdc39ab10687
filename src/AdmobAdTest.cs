/*
 * When ads are enabled on load, shows an interstitial ad at once.
 */
using UnityEngine;

public class AdmobAdTest : MonoBehaviour 
{
	void Awake()
	{
		if(AdmobAd.Instance().IsAdEnabled() == true)
		{
			AdmobAd.Instance().ShowInterstitialAd();
		}
	}

	void Update () 
	{
	}
}
