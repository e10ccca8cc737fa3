// Stand-in for the ConsoliAds ad SDK: each call prints one line of what it was asked; no ad is shown.
using System;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public void LogScreen(string screenName) { Say("LogScreen " + screenName); }
	public void ShowBanner() { Say("ShowBanner"); }
	public void HideBanner() { Say("HideBanner"); }
	public void ShowInterstitial(int sceneIndex) { Say("ShowInterstitial " + sceneIndex); }

	static void Say(string call)
	{
		Console.WriteLine("ConsoliAds: " + call);
	}
}
