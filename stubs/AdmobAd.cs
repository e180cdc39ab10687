// Stand-in for the AdMob ad plug-in: no ad network is reached; it prints the ad it would show.
public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	// Ads are on unless a test switches them off.
	public static bool adsEnabled = true;
	public static AdmobAd Instance() { return instance; }
	public bool IsAdEnabled() { return adsEnabled; }
	public void ShowInterstitialAd() { System.Console.WriteLine("AdmobAd: interstitial ad shown"); }
}
