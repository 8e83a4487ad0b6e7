// Stand-in for the game's ad manager: no ad network can be had here, so each call prints the ad
// that it would show or remove.
using System;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();
	public void nativeadd() { Console.WriteLine("ad: native shown"); }
	public void nativeadddestroy() { Console.WriteLine("ad: native removed"); }
	public void nativeaddgameplay() { Console.WriteLine("ad: gameplay native shown"); }
	public void HideBanner() { }
	public void ShowUnityAdmobApplovinStartapp() { Console.WriteLine("ad: complete interstitial shown"); }
	public void ShowUnityHeyzappApplovinAdmobStartapp() { Console.WriteLine("ad: interstitial shown"); }
	public void ShowApLovinRewardedVideo() { Console.WriteLine("ad: rewarded video shown"); }
}
