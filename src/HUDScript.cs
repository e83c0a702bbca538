/*
 * Runs the report screen shown at the end of a level, in single-player and multiplayer play. Start
 * caches the buttons, cameras and text mesh in static fields and hides the report and loading
 * cameras by scaling them to zero. Each frame, Update branches on MainScript.game_state: while the
 * game is running it turns the static won flag, which other code sets, into a win or fail report,
 * and in the two over states it fills in the report text. In those three states a left click is
 * raycast from this object's camera, and the object it hits chooses the action: next level,
 * restart, menu, leaderboard or the paid-version prompt. Google Play leaderboards are loaded,
 * submitted and shown only when the connection state is connected.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour {
	/// <summary>
	/// These are static so that init and other classes can reach them. Start fills them with
	/// GameObject.Find, so they point at the objects of whichever scene last ran Start or init.
	/// </summary>
	static public GameObject next, retry, home, ReportCamera, LoadingCamera;
	static public TextMesh TextInfo;
	Ray r;
	RaycastHit rin;
	/// <summary>
	/// Set on a win and not cleared until Start runs again. The home button reads it to decide
	/// whether to unlock the next level.
	/// </summary>
	bool isWon;
	/// <summary>
	/// Other code writes this flag, and it is compared against WinOrLose values. Update resets it
	/// to 0 once the report is shown, so each result is handled only once.
	/// </summary>
	static public int won;
	string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
	/// <summary>
	/// Boards for the single-player over screen, indexed by GamePlay.subLevel. There are four
	/// entries, so only sublevels 0 to 3 map to a board.
	/// </summary>
	string[] LEADERBOARD_IDs = new string[]{ "LEADERBOARD_ID_1_PLACEHOLDER","LEADERBOARD_ID_2_PLACEHOLDER","LEADERBOARD_ID_3_PLACEHOLDER","LEADERBOARD_ID_4_PLACEHOLDER"};
	static public string LEADERBOARD_MULTI = "LEADERBOARD_MULTI_PLACEHOLDER";

	void Start () {
		isWon = false;
		next = GameObject.Find ("NextButton");
		retry = GameObject.Find ("RestartButton");
		home = GameObject.Find ("HomeButton");
		ReportCamera = GameObject.Find ("Report Camera");
		TextInfo = GameObject.Find ("Text_Info").GetComponent<TextMesh>();
		LoadingCamera = GameObject.Find ("Loading Camera");
		// The Menu scene leaves the report camera at its own scale. Every other scene hides it by
		// shrinking it to zero until a result arrives.
		if(Application.loadedLevel!=(int)Levels.Menu)
		{
			ReportCamera.transform.localScale = new Vector3(0,0,0);
	
		}
		LoadingCamera.transform.localScale = new Vector3(0,0,0);
		won = 0;
		TextInfo.text = string.Empty;
		// The handler is subscribed before LoadLeaderBoards is called, so a result that arrives
		// immediately still reaches it.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
		} 

	
	}
	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		// The handler removes itself first, so a later load in the same session does not trigger
		// it a second time.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;

		if(result.isSuccess) {
			// If the board is not among those loaded, the method stops here before it reads a
			// score from it.
			if(SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
				return;
			}
			GPLeaderBoard board = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
			long score = board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
		} else {

		}

		
	}
	/// <summary>
	/// Static counterpart of the camera setup in Start. It finds the two cameras again and hides
	/// them without needing a HUDScript instance.
	/// </summary>
	public static void init() {
		LoadingCamera = GameObject.Find ("Loading Camera");
		ReportCamera = GameObject.Find ("Report Camera");
		LoadingCamera.transform.localScale = new Vector3(0,0,0);
		if(Application.loadedLevel!=(int)Levels.Menu)
		{
			ReportCamera.transform.localScale = new Vector3(0,0,0);
			
		}

	}
	// Update is called once per frame
	void Update () {
		// The click handling and the win and lose reports run only while the game is running. Each
		// check below compares the clicked collider's object with the cached buttons.
		if(MainScript.game_state == (int)GameState.Running) {
			Ray r = camera.ScreenPointToRay (Input.mousePosition);
			
			if (Input.GetMouseButtonDown (0)) {
				 if (Physics.Raycast (r, out rin)) {
					Debug.Log ("click" + rin.collider.gameObject.name);
					// The three main buttons are matched by reference to the objects Start found.
					// The other buttons are matched by name.
					if (rin.collider.gameObject == next) {
						GamePlay.UnlockNextLevel();
						MainScript.Score = 0;
						MainScript.Level_incrementer();
						
					}
					if (rin.collider.gameObject == retry) {
						GamePlay.SaveLevels();
						MainScript.Score=0;
						MainScript.restart ();
					}
					if (rin.collider.gameObject == home) {
						// Example: after a win on sublevel 26, pressing home unlocks sublevel 27.
						// At sublevel 27 nothing more is unlocked.
						if(isWon && GamePlay.subLevel < 27)
							GamePlay.UnlockNextLevel();
						ReportCamera.transform.localScale = new Vector3(0,0,0);
						// The loading camera is scaled up so it covers the screen while the menu
						// scene loads.
						LoadingCamera.transform.localScale = new Vector3(1,1,1);
						MainScript.Score = 0;
						Application.LoadLevel("MenuFinal");
					}
					if(rin.collider.gameObject.name=="play_bg")
					{
						// Analytics and store calls sit inside try blocks, and any exception they
						// throw is ignored, so a click never stops Update.
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Leaderboard Clicked");
							if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
								SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
							} else {
							}
						} catch(System.Exception) {
						}

					}
					if(rin.collider.gameObject.name=="remove_ads")
					{
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Remove Ads Clicked");
							if(!FirstMenu.isPaid)
								Application.OpenURL("http://play.google.com/store/apps/details?id=com.PeldaNo.RailroadPro");
							else
								AndroidMessage.Create("Pro Version", "You are already on Pro Version, so there are no Annoying Ads. Thanks for buying");
						} catch(System.Exception) {
						}
						
					}
				}
			}
			// Example: with GamePlay.subLevel 2 and subLevelsUnlocked[level] 3, 2+1 >= 3 holds, so
			// the next button is hidden after a fail.
			if (won == (int) WinOrLose.Lose) {
				VolumeAdjust.play(1);
				ReportCamera.transform.localScale = new Vector3(1,1,1);
				TextInfo.text = "Level Failed";
				if (GamePlay.subLevel+1 >= LevelManager.subLevelsUnlocked [GamePlay.level]) {
					next.SetActive(false);
				}
				won = 0;
			}
			if (won == (int) WinOrLose.Win) {
				VolumeAdjust.play(2);
				isWon = true;
				ReportCamera.transform.localScale = new Vector3(1,1,1);
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
					// The score submitted here is subLevelsUnlocked[0], not the score of the level
					// just played.
					SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, LevelManager.subLevelsUnlocked[0]);
				}
				if(GamePlay.subLevel==27)
					TextInfo.text = "Thank you for playing";
				else
					TextInfo.text = "Level Completed";
				// Example: with maxSubLevels[level] 28, finishing sublevel 27 gives 28 >= 28, so
				// the next button is hidden.
				if (GamePlay.subLevel+1 >= LevelManager.maxSubLevels [GamePlay.level]) {
					next.SetActive(false);
				}
				won = 0;
			}
		}
		// These steps repeat every frame while the game is over, so the report stays visible and
		// the text is rewritten each frame.
		if(MainScript.game_state == (int)GameState.Over) {
			ReportCamera.transform.localScale = new Vector3(1,1,1);
			// The retry button moves to where next was, because next is shrunk to zero scale
			// below.
			retry.transform.position = next.transform.position;
			// The current sublevel's high score is compared with MainScript.previousHigh to pick
			// the message.
			if (MainScript.highscore [GamePlay.subLevel] > MainScript.previousHigh) {
				TextInfo.text = "New High Score! " + MainScript.Score;
			} else {
				TextInfo.text = "Play again, won't you?";
			}
			if (next.activeInHierarchy) {
				next.transform.localScale = Vector3.zero;
			}
			
			Ray r = camera.ScreenPointToRay (Input.mousePosition);
			
			if (Input.GetMouseButtonDown (0)) {
				if (Physics.Raycast (r, out rin)) {
					if (rin.collider.gameObject == retry) {
						MainScript.Score=0;
						MainScript.restart ();
					}
					if (rin.collider.gameObject == home) {
						ReportCamera.transform.localScale = new Vector3(0,0,0);
						LoadingCamera.transform.localScale = new Vector3(1,1,1);
						MainScript.Score = 0;
						Application.LoadLevel("MenuFinal");
					}
					if(rin.collider.gameObject.name=="play_bg")
					{
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Leaderboard Clicked");
							if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
								// The best score for this sublevel is submitted before its board
								// is shown, so the board includes it.
								SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_IDs[GamePlay.subLevel], MainScript.highscore[GamePlay.subLevel]);
								SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_IDs[GamePlay.subLevel]);
							} else {
								AndroidNative.ShowToastNotification ("NOT CONNECTED", 3);
							}
						} catch(System.Exception) {
						}
						
					}
					if(rin.collider.gameObject.name=="remove_ads")
					{
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Remove Ads Clicked");
							if(!FirstMenu.isPaid)
								Application.OpenURL("http://play.google.com/store/apps/details?id=com.PeldaNo.RailroadPro");
							else
								AndroidMessage.Create("Pro Version", "You are already on Pro Version, so there are no Annoying Ads. Thanks for buying");
						} catch(System.Exception) {
						}
						
					}
				}
			}
		}
		// The message comes from MainScript.multi_game_end_state, and 0 means no result has been
		// set yet.
		if(MainScript.game_state == (int)GameState.MultiOver) {
			ReportCamera.transform.localScale = new Vector3(1,1,1);
			retry.transform.position = next.transform.position;
			if (MainScript.multi_game_end_state == (int)MultiGameEndState.OppCrash) {
				TextInfo.text = "Your opponent crashed!\n You win";
			} else if (MainScript.multi_game_end_state == (int)MultiGameEndState.OppWin) {
				TextInfo.text = "Your opponent scored more than you";
			} else if (MainScript.multi_game_end_state == (int)MultiGameEndState.PlayerWin) {
				TextInfo.text = "You scored more than your opponent";
			} else if (MainScript.multi_game_end_state == (int)MultiGameEndState.PlayerCrash) {
				TextInfo.text = "You Crashed";
			} else if (MainScript.multi_game_end_state == (int)MultiGameEndState.Tie) {
				TextInfo.text = "Scores Leveled. Play Again?";
			} else if (MainScript.multi_game_end_state == 0) {
				TextInfo.text = "Waiting...";
			}
			
			if (next.activeInHierarchy) {
				next.transform.localScale = Vector3.zero;
			}
			
			Ray r = camera.ScreenPointToRay (Input.mousePosition);
			
			if (Input.GetMouseButtonDown (0)) {
				if (Physics.Raycast (r, out rin)) {
					if (rin.collider.gameObject == retry) {
						// Both buttons reset the shared game values and set MultiMenu.isInvited
						// before the MultiMenu scene loads.
						MainScript.resetValues();
						MainScript.Score=0;
						MultiMenu.isInvited = true;
						Application.LoadLevel("MultiMenu");
						// LoadLevel takes effect at the end of the frame, so start_game is sent
						// from the current scene before the switch.
						FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("start_game");
						AndroidNativeUtility.ShowPreloader("Loading..", "Waiting for reply from the player");
					}
					if (rin.collider.gameObject == home) {
						MainScript.resetValues();
						MainScript.Score = 0;
						MultiMenu.isInvited = true;
						Application.LoadLevel("MultiMenu");
					}
					if(rin.collider.gameObject.name=="play_bg")
					{
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Leaderboard Clicked");
							if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
								// Submits MultiMenu.getScore to the single multiplayer board and
								// then opens that board.
								SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_MULTI, MultiMenu.getScore());
								SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_MULTI);
							} else {
								AndroidNative.ShowToastNotification ("NOT CONNECTED", 3);
							}
						} catch(System.Exception) {
						}
						
					}
					if(rin.collider.gameObject.name=="remove_ads")
					{
						try {
							AndroidGoogleAnalytics.instance.SendEvent("Menu", "Click", "Remove Ads Clicked");
							if(!FirstMenu.isPaid)
								Application.OpenURL("http://play.google.com/store/apps/details?id=com.PeldaNo.RailroadPro");
							else
								AndroidMessage.Create("Pro Version", "You are already on Pro Version, so there are no Annoying Ads. Thanks for buying");
						} catch(System.Exception) {
						}
						
					}
				}
			}
		}
	}
}
