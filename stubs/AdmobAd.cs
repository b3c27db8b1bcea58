// Stand-in for the AdMob ad plug-in: it shows no ad, and prints a line when an interstitial is
// loaded and when the banner is shown or hidden.
using System;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }

	public enum AdLayout { BottomCenter }

	static readonly AdmobAd instance = new AdmobAd();
	bool bannerShown;

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool display) => Console.WriteLine("ad: interstitial");

	public void LoadBannerAd(BannerAdType type, AdLayout layout)
	{
		if (!bannerShown)
			Console.WriteLine("ad: banner shown");
		bannerShown = true;
	}

	public void HideBannerAd()
	{
		if (bannerShown)
			Console.WriteLine("ad: banner hidden");
		bannerShown = false;
	}
}
