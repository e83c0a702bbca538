// Stand-in for the plugin's ads (AdMob) and analytics (Google Analytics) services: they keep what
// they are told and report each ad shown, hidden or loaded and each analytics call.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking () { Engine.Report ("analytics: tracking started"); }

	public void SetKey (string key, string value) { Engine.Report ("analytics: key " + key + " = " + value); }

	public void ClearKey (string key) { Engine.Report ("analytics: key " + key + " cleared"); }

	public void SendView (string screen) { Engine.Report ("analytics: view " + screen); }

	public void SendEvent (string category, string action, string label) { Engine.Report ("analytics: event " + category + "/" + action + "/" + label); }

	public void SendTiming (string category, long seconds) { Engine.Report ("analytics: timing " + category + " " + seconds); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public bool IsInited { get; private set; }

	public void Init ()
	{
		IsInited = true;
	}
}

/// <summary>The ad component on the menu's music object: one interstitial and one bottom banner.</summary>
public class AndroidGoogleAdsExample : MonoBehaviour
{
	bool bannerShown;

	void Start ()
	{
		AndroidAdMobController.instance.Init ();
	}

	public void LoadInterstitialAd () { Engine.Report ("ad: interstitial loaded"); }

	public void ShowInterstitialAd () { Engine.Report ("ad: interstitial shown"); }

	public void SmartBottom ()
	{
		Engine.Report ("ad: banner created at the bottom");
		bannerShown = false;
		B2Show ();
	}

	public void B2Show ()
	{
		if (!bannerShown)
			Engine.Report ("ad: banner shown");
		bannerShown = true;
	}

	public void B2Hide ()
	{
		if (bannerShown)
			Engine.Report ("ad: banner hidden");
		bannerShown = false;
	}

	public void B2Refresh () { Engine.Report ("ad: banner refreshed"); }
}
