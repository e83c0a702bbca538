/*
 * Two real-time seconds after Start, shows an interstitial with a 2-in-8 chance (values 6 or 7 of
 * 0 to 7) if the ad controller is initialised, then removes this component so it runs once.
 */
using UnityEngine;

public class showAdDelay : MonoBehaviour {

	float timer;
	
	// Use this for initialization
	void Start () {
		timer = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.realtimeSinceStartup > timer + 2){
			try{
				if (SA_Singleton< AndroidAdMobController>.instance.IsInited && UnityEngine.Random.Range(0, 8) >= 6){
					FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().ShowInterstitialAd();
				}
			}catch(System.Exception e){

			}
			Destroy(this.GetComponent<showAdDelay>());
		}
	}
}
