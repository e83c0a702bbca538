/*
 * Runs the multiplayer lobby menu. Start caches the scene's buttons by name and uses the static
 * isInvited flag to choose whether the menu opens on the first button group or the second. Update
 * turns the back key and raycast clicks into menu-state changes or calls on a MultiScript
 * component (find match, invite, leave room, send start). Each frame it also shows the start
 * button only while a room exists and every player reports ready, then shows whichever button
 * group MenuState selects. Public static methods let other code change the shared static state,
 * and the win count is kept in PlayerPrefs.
 */
using UnityEngine;

public class MultiMenu : MonoBehaviour {

	public static GameObject LoadingCamera=null;
	GameObject MultiStartButton;
	GameObject MultiButton;
	GameObject StartButton;
	GameObject HowTOPlayButton;
	GameObject LikeButton;
	GameObject MoreAppButton;
	GameObject RateUSButton;
	GameObject MenuButtons1;
	GameObject MenuButtons2;
	GameObject MenuButtons3;
	GameObject AchievementButton;
	GameObject MusicButton;
	GameObject SoundButton;
	GameObject OptionsBack;
	GameObject HowBackButton;

	Ray r;
	RaycastHit rh;

	/// <summary>
	/// 1 shows MenuButtons1 and 2 shows MenuButtons2. It is static so the static room methods below
	/// can switch the menu without an instance.
	/// </summary>
	static int MenuState;
	
	public Camera MenuHUD;
	bool exit;
	public GUISkin skin1;
	public GUISkin myskin;
	public static bool isMusic;
	public GameObject fullScreenAd;
	
	public static GameObject themeMusic;
	public static bool isPaid;

	/// <summary>
	/// 0 means no room; 1 or more means a room was created or joined, which is the only case in
	/// which the start button can appear.
	/// </summary>
	public static int multi_game_state;
	/// <summary>
	/// Set by roomJoined and read once by the next Start, which then clears it, so an invite
	/// affects only one scene load.
	/// </summary>
	public static bool isInvited ;

	// Use this for initialization
	void Start () {
		MenuState = 1;
		// GameObject.Find returns only active objects, so every button must be active when Start
		// runs. The cached references still work after Update deactivates their groups.
		MultiButton = GameObject.Find ("StartButtonMulti");
		StartButton = GameObject.Find ("StartButton");
		HowTOPlayButton = GameObject.Find("HowTOPlayButton");
		MoreAppButton = GameObject.Find("MoreAppButton");
		RateUSButton = GameObject.Find("RateUSButton");
		MenuButtons1 = GameObject.Find("MenuButtons1");
		MenuButtons2 = GameObject.Find("MenuButtons2");
		HowBackButton = GameObject.Find("HowBackButton");
		LikeButton = GameObject.Find("LikeButton");
		OptionsBack = GameObject.Find("HowBackButton");
		MultiStartButton = GameObject.Find ("HowStartButton");
		themeMusic=GameObject.Find("theme");
		Debug.Log ("scene"+Application.loadedLevelName);
		Debug.Log(""+ MenuButtons2.name);

		MainScript.game_state = Constant.IN_GAME_STATE;

		LoadingCamera =GameObject.Find("Loading Camera");
		// Shrinks the Loading Camera object to zero scale. The static reference stays set, so
		// other code can still reach it.
		LoadingCamera.transform.localScale = new Vector3(0,0,0);
		
		Debug.Log("room created" + isInvited);
		// An accepted invite raises the lobby state from 0 to 1 but keeps any higher value, and
		// opens on the second button group. Without an invite, the lobby state is reset to 0.
		if(isInvited == true){
			if (multi_game_state == 0){
				multi_game_state = 1;
			}
			
			MenuState = 2;
		}
		else{
			multi_game_state = 0;
		}
			
		isInvited = false;
	}
	 
	//Function to update the state of the scene according to user clicks
	void Update () {

		// Read once per frame, before click handling, so the start click and the button visibility
		// below use the same readiness value.
		bool start_ok = FirstMenu.themeMusic.GetComponent<MultiScript>().isAllReady();

		// Back key: from the first group it leaves to MenuFinal; from any other state it returns
		// to the first group.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MenuState == 1){
				Application.LoadLevel("MenuFinal");
			}
			else{
				MenuState = 1;
			}
		}
		
		if(Input.GetMouseButtonDown(0) && !exit) {
			r = MenuHUD.ScreenPointToRay ( Input.mousePosition );
			// Casts from the MenuHUD camera through the touch point. The hit object is matched
			// against the cached buttons in order, and only the first match acts.
			if (Physics.Raycast (r,out rh)) {
				if ((rh.collider.gameObject == StartButton)){

					themeMusic.GetComponent<MultiScript>().findMatch();
					AndroidNativeUtility.ShowPreloader("Connecting","Waiting for Players to join");
				}
				else if(rh.collider.gameObject == MultiButton){
					themeMusic.GetComponent<MultiScript>().InviteFriends();
				}

				else if(rh.collider.gameObject == HowTOPlayButton){
					MenuState = 2;
				}

				else if(rh.collider.gameObject == HowBackButton){
					// Leaving resets the lobby to no room and the menu to the first group before
					// leaving the room, so the start button hides on the next pass.
					multi_game_state = 0 ;
					MenuState = 1;

					FirstMenu.themeMusic.GetComponent<MultiScript>().LeaveRoom();
				}
				else if(rh.collider.gameObject == LikeButton){
					SA_Singleton< AndroidGoogleAnalytics>.instance.SendEvent("Menu","Click","FacebookLike");
					Application.OpenURL("https://www.facebook.com/PeldaNo?ref=hl");
				}
				else if(rh.collider.gameObject == AchievementButton){
				}
				else if(rh.collider.gameObject == MoreAppButton){
					SA_Singleton< AndroidGoogleAnalytics>.instance.SendEvent("Menu","Click","MoreGames");

					// isPaid selects which of the two store pages opens.
					if (isPaid==true)
					{
						Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio");
					}
					else
					{
						Application.OpenURL("http://list.mobappbox.com/android?language=en&tag=mobappbox");
					}
				}
				else if(rh.collider.gameObject == RateUSButton)
				{
					SA_Singleton< AndroidGoogleAnalytics>.instance.SendEvent("Menu","Click","RateIt");
					string Message = "If you enjoy using Railroad Crossing, please take a moment to rate it. Thanks for your support!";
					string url ="market://details?id=com.PeldaNo.Railroad";
					AndroidRateUsPopUp.Create ("Rate Us", Message, url);
				}
				else if(rh.collider.gameObject == OptionsBack)
				{
				}
				else if(rh.collider.gameObject == MultiStartButton)
				{
					// The start message goes out only with a room and all players ready. The
					// preloader shown here is hidden in startGameReceivedNow or requestDeclined.
					if (multi_game_state >= 1 && start_ok == true){
						FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("start_game");
						AndroidNativeUtility.ShowPreloader("Waiting for connection"," Please Wait...");
					}
				}

				else if((rh.collider.gameObject.name) == "HowBackButton1"){
					if(MenuState == 2){
						MenuState = 1;
					}
					else if(MenuState == 1)
					{
						Application.LoadLevel("MenuFinal");
					}
				}
				else if((rh.collider.gameObject.name) == "play_bg"){
					try{
						SA_Singleton< AndroidGoogleAnalytics>.instance.SendEvent("Menu","Click","Leaderboard Clicked");
						// When connected, the stored multiplayer win count is submitted before the
						// leaderboard opens; otherwise a toast is shown. Any exception is
						// swallowed.
						if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
							SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(HUDScript.LEADERBOARD_MULTI, getScore());
							SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(HUDScript.LEADERBOARD_MULTI);
						} else {
							AndroidNative.ShowToastNotification("NOT CONNECTED", 3);				
						}
					}catch(System.Exception e){
						
					}
				}
			}
		}
		
		// The button is activated only when the state is 1 or more and start_ok is true. The
		// activeInHierarchy checks skip SetActive(false) when the button is already hidden.
		if (multi_game_state >= 1){
			if (start_ok == true){
				MultiStartButton.SetActive(true);
			}
			else{
				if (MultiStartButton.activeInHierarchy == true){
					MultiStartButton.SetActive(false);
				}
			}
		}
		else{
			if (MultiStartButton.activeInHierarchy == true){
				MultiStartButton.SetActive(false);
			}
		}
		
		// A MenuState other than 1 or 2 leaves both groups as they are.
		if(MenuState == 1){
			MenuButtons1.SetActive(true);
			if(MenuButtons2.activeInHierarchy==true){
				MenuButtons2.SetActive(false);
			}
		}
		else if(MenuState == 2){
			if(MenuButtons1.activeInHierarchy == true){
				MenuButtons1.SetActive(false);
			}
			MenuButtons2.SetActive(true);
		}
	}

	/// <summary>
	/// Draws the exit dialog in screen fractions. On a 1920x1080 screen the box starts at (192,
	/// 270) and is 1536x540. YES sends elapsed time as whole seconds (Time.time cast to long) and
	/// then quits; no clears the flag.
	/// </summary>
	void OnGUI()
	{
		if (exit == true)
		{
			GUI.skin=skin1;
			myskin.label.fontSize = Screen.height/20;
			GUI.Box(new Rect(Screen.width/10,Screen.height/4,Screen.width - Screen.width/5,Screen.height - Screen.height/2),"");
			GUI.Label(new Rect(( Screen.width / 10f),Screen.height/10f,Screen.width - Screen.width/6,Screen.height - Screen.height/3),"Are you sure you want to exit ?");
			if (GUI.Button (new Rect (Screen.width/3.3f,3*Screen.height/5f,Screen.width / 9,Screen.height/10), "YES"))
			{
				try{
					SA_Singleton< AndroidGoogleAnalytics>.instance.SendTiming("Game Time", (long)Time.time);
				}catch(System.Exception e){

				}
				Application.Quit();
			}
			if (GUI.Button (new Rect (Screen.width/1.9f,3*Screen.height/5f,Screen.width / 9,Screen.height/10), "no"))
			{
				exit = false;
			}	
		}
	}

	/// <summary>
	/// Sends the same play-time timing on quit. A failure is swallowed so that quitting goes on.
	/// </summary>
	public void OnApplicationQuit () {
	try{
		SA_Singleton< AndroidGoogleAnalytics>.instance.SendTiming("Game Time", (long)Time.time);
	}catch(System.Exception e){

	}
	}

	/// <summary>
	/// Switches to the second group and marks a room as existing, so the start button can appear
	/// once players are ready.
	/// </summary>
	public static void roomCreated(){
		MenuState = 2;
		multi_game_state = 1;
		ModifyText.setString("Room Created\nWaiting for user to join.");
	}
	
	/// <summary>
	/// Only sets the flag. The lobby state changes when Start next runs.
	/// </summary>
	public static void roomJoined(){
		Debug.Log("joined");
		isInvited = true;
	}

	public static void startReceived(){
	}
	
	public static void startGameReceived(){
		FirstMenu.themeMusic.GetComponent<MultiScript>().StartGameReceived();
		
	}
	
	/// <summary>
	/// Ends the waiting preloader and loads the multiplayer scene.
	/// </summary>
	public static void startGameReceivedNow(){
		AndroidNativeUtility.HidePreloader();
		Application.LoadLevel("MultiScene");
	}
	
	public static void requestDeclined(){
		AndroidNativeUtility.HidePreloader();
		AndroidNative.ShowToastNotification("Request Declined, the oppenent is not ready yet !", 3);
	}
	
	/// <summary>
	/// In MultiScene during play, a player strictly ahead of the opponent is recorded as the winner
	/// and the game ends. For example, a score of 5 to 5 is not ahead, so the lobby is reset and
	/// MultiMenu reloads. Outside play in MultiScene the same reset and reload happen. In any other
	/// scene only the static state is reset.
	/// </summary>
	public static void disconnectedFromRoom(){
		if (Application.loadedLevelName == "MultiScene"){
			if (MainScript.game_state == Constant.IN_GAME_STATE){
				if (MainScript.Score > MainScript.opponent_score){
					MainScript.multi_game_end_state = (int)MultiGameEndState.PlayerWin;
					MainScript.endGame();
				}
				else{
					MenuState = 1;
					multi_game_state = 0;
					Application.LoadLevel("MultiMenu");	
				}
			}
			else{
				MenuState = 1;
				multi_game_state = 0;
				Application.LoadLevel("MultiMenu");		
			}
		}
		else{
			MenuState = 1;
			multi_game_state = 0;
		}
	}

	public static void setScore(int _score){
		PlayerPrefs.SetInt ("MultiWins", _score);
	}

	/// <summary>
	/// Returns 0 when no win count has been stored yet.
	/// </summary>
	public static int getScore(){
		if (PlayerPrefs.HasKey("MultiWins"))
			return PlayerPrefs.GetInt ("MultiWins");
		return 0;
	}
}
