/*
 * Runs the main menu. Start sets the frame rate, immersive mode and screen sleep, finds the button
 * objects by name and scales the loading camera to zero; on the first visit in the process only,
 * it also keeps the theme music object across scene loads. Update casts each tap through MenuHUD
 * onto button colliders, and the hit button loads a scene, opens a link or switches MenuState,
 * which then picks the visible button panel. Escape sets exit, which blocks taps and makes OnGUI
 * draw a yes/no quit dialog. The static fields outlive scene loads, so they carry the music object
 * and the first-visit flag between visits.
 */
using System;
using UnityEngine;
using UnionAssets.FLE;

public class FirstMenu : MonoBehaviour
{
	private GameObject MultiButton;
	private GameObject StartButton;
	private GameObject HowTOPlayButton;
	private GameObject LikeButton;
	private GameObject MoreAppButton;
	private GameObject RateUSButton;
	private GameObject MenuButtons1;
	private GameObject MenuButtons2;
	private GameObject MenuButtons3;
	private GameObject AchievementButton;
	private GameObject MusicButton;
	private GameObject SoundButton;
	private GameObject OptionsBack;
	private GameObject HowBackButton;
	/// <summary>
	/// Static so loadMultiLevel can reach it; scaled to zero at start and back to one just before
	/// each scene load.
	/// </summary>
	public static GameObject LoadingCamera = null;

	private Ray r;
	private RaycastHit rh;
	/// <summary>
	/// 1 shows MenuButtons1 and hides MenuButtons2; 2 does the reverse.
	/// </summary>
	private int MenuState;
	public Camera MenuHUD;

	private bool exit;
	public GUISkin skin1;
	public GUISkin myskin;
	public static bool isMusic;
	public GameObject fullScreenAd;
	public static GameObject themeMusic;
	public static bool isPaid;

		
	void Start()
	{
		Application.targetFrameRate = 30;

		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		MenuState = 1;
		MultiButton = GameObject.Find ("StartButtonMulti");
		StartButton = GameObject.Find ("StartButton");
		HowTOPlayButton = GameObject.Find ("HowTOPlayButton");
		MoreAppButton = GameObject.Find ("MoreAppButton");
		RateUSButton = GameObject.Find ("RateUSButton");
		MenuButtons1 = GameObject.Find ("MenuButtons1");
		MenuButtons2 = GameObject.Find ("MenuButtons2");
		HowBackButton = GameObject.Find ("HowBackButton");
		LikeButton = GameObject.Find ("LikeButton");
		
		
		MainScript.game_state = Constant.IN_GAME_STATE;
		LoadingCamera= GameObject.Find("Loading Camera");		
		LoadingCamera.transform.localScale= new Vector3(0, 0, 0);

		// On later visits the scene brings a fresh ThemeMusic. The kept one was renamed "theme",
		// so the Find in the else branch returns only the new copy and destroys it, leaving one
		// music object.
		if (isMusic == false)
		{
			AndroidGoogleAnalytics.instance.StartTracking ();
			AndroidGoogleAnalytics.instance.SetKey ("SCREEN", "HOME");

			themeMusic = GameObject.Find ("ThemeMusic");
			themeMusic.name="theme";			
			isMusic = true;
			themeMusic.AddComponent<VolumeAdjust> ();
			themeMusic.AddComponent<MultiScript> ();
			DontDestroyOnLoad (themeMusic);
			
		}
		else
		{
			AndroidGoogleAnalytics.instance.SendTiming ("Game Time", (long)Time.time);
			Destroy (GameObject.Find ("ThemeMusic"));
		}

		

		AndroidGoogleAnalytics.instance.SendView ("Home Screen");

		// themeMusic is set only on the first visit and then kept, so later visits reach that same
		// object here.
		if (!isPaid)
			themeMusic.GetComponent<AndroidGoogleAdsExample> ().LoadInterstitialAd ();
		
		try
		{
			// The handler is added before connect is called so the result is not missed; OnDestroy
			// removes it.
			if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
				GooglePlayConnection.ActionConnectionResultReceived +=  ActionConnectionResultReceived;
				GooglePlayConnection.instance.connect();
			}
		}
		catch (Exception e)
		{

		}
	}

	/// <summary>
	/// The event is static, so without this a destroyed menu would stay subscribed after a scene
	/// change.
	/// </summary>
	void OnDestroy () {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		
		if(result.IsSuccess) {
			AndroidNative.ShowToastNotification("Google Play Service, Connected!", 3);
		} else {
			AndroidNative.ShowToastNotification("Login Failed with code: " + result.code.ToString(), 3);
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			try
			{
				if (AndroidAdMobController.instance.IsInited)
				{
				}
			}
			catch
			{

			}
			exit=true;
		}
		// While the quit dialog is up, taps are ignored here and only the dialog buttons respond.
		if (Input.GetMouseButtonDown (0) && exit==false)
		{
			r= MenuHUD.ScreenPointToRay (Input.mousePosition);				
			if (Physics.Raycast(r, out rh))
			{
				// Only the first matching button acts, and each scene load first scales the
				// loading camera back to one.
				if(rh.collider.gameObject == StartButton)
				{
					AndroidGoogleAnalytics.instance.ClearKey ("SCREEN");
					LoadingCamera.transform.localScale= new Vector3(1, 1, 1);
					Application.LoadLevel("Main");
				}
				else if (rh.collider.gameObject == MultiButton)
				{
					AndroidGoogleAnalytics.instance.ClearKey ("SCREEN");
					LoadingCamera.transform.localScale= new Vector3(1, 1, 1);
					Application.LoadLevel("MultiMenu");
				}
				else if(rh.collider.gameObject == HowTOPlayButton)
				{
					// The new MenuState takes effect at the bottom of this same Update.
					MenuState=2;
				}				
				else if(rh.collider.gameObject == HowBackButton)
				{
					MenuState=1;
				}
				else if(rh.collider.gameObject == LikeButton)
				{
					AndroidGoogleAnalytics.instance.SendEvent ("Menu", "Click", "FacebookLike");
					Application.OpenURL("https://www.facebook.com/PeldaNo?ref=hl");
				}				
				else if (rh.collider.gameObject == AchievementButton)
				{
									
				}
				else if(rh.collider.gameObject == MoreAppButton)
				{					
					AndroidGoogleAnalytics.instance.SendEvent ("Menu", "Click", "MoreGames");
					// isPaid picks which store link opens.
					if(isPaid)
						Application.OpenURL("https://play.google.com/store/apps/developer?id=Highbrow%20Interactive");
					else
						Application.OpenURL("http://list.mobappbox.com/android?language=en&tag=mobappbox");
				}
				else if(rh.collider.gameObject == RateUSButton)
				{					
					AndroidGoogleAnalytics.instance.SendEvent ("Menu", "Click", "RateIt");
					string rateTitle = "Rate Us";
					string rateMessage = "If you enjoy using Railroad Crossing, please take a moment to rate it. Thanks for your support!";
					string url = "market://details?id=com.PeldaNo.Railroad";
					AndroidRateUsPopUp.Create (rateTitle, rateMessage, url);	
				}
				else if(rh.collider.gameObject == OptionsBack)
				{
					MenuState=1;
				}					
				
				
				
			}
		}
		
		if(MenuState==1)
		{
			MenuButtons1.SetActive(true);		
			// The activeInHierarchy check skips SetActive on a panel that is already hidden.
			if(MenuButtons2.activeInHierarchy)MenuButtons2.SetActive(false);
			
		}
		else if(MenuState==2)
		{
			if(MenuButtons1.activeInHierarchy)MenuButtons1.SetActive(false);
			
			MenuButtons2.SetActive(true);
		}
	}
	
	void OnGUI()
	{		
		// Sizes come from the screen: at 1280x720 the box sits at (128,180) and is 1024 by 360,
		// YES is near x 388 and no near x 674, both at y 432 and about 142 by 72.
		if (exit == true)
		{			
			GUI.skin = skin1;
			myskin.label.fontSize = Screen.height / 20;		
 //Exit Dialog box          
			GUI.Box(new Rect(Screen.width/10, Screen.height/4, Screen.width-Screen.width/5, Screen.height-Screen.height/2), "");
			GUI.Label(new Rect((float)Screen.width/10,(float)Screen.height/10, Screen.width-Screen.width/6, Screen.height-Screen.height/3), "Are you sure you want to exit ?");
			if (GUI.Button(new Rect(Screen.width/3.3f, 3*Screen.height/5.0f, (float)Screen.width/9, (float)Screen.height/10), "YES"))
			{
				try
				{
					// Reports elapsed Time.time before quitting; OnApplicationQuit, which
					// Application.Quit triggers, sends it too.
					AndroidGoogleAnalytics.instance.SendTiming ("Game Time", (long)Time.time);
				}
				catch (Exception e)
				{
					
				}
				Application.Quit ();
			}			
			if (GUI.Button(new Rect(Screen.width/1.9f, 3*Screen.height/5.0f, (float)Screen.width/9, (float)Screen.height/10), "no"))
			{
				exit = false;
			}               
		}
		
	}

	public void OnApplicationQuit()
	{
		try
		{
			AndroidGoogleAnalytics.instance.SendTiming ("Game Time", (long)Time.time);
		}
		catch (Exception e)
		{

		}
	}

	/// <summary>
	/// Same path as the Multi button, for callers outside this menu; it needs a Start to have set
	/// LoadingCamera first.
	/// </summary>
	public static void loadMultiLevel()
	{
		AndroidGoogleAnalytics.instance.ClearKey ("SCREEN");
		LoadingCamera.transform.localScale= new Vector3(1, 1, 1);
		Application.LoadLevel("MultiMenu");
	}
}
