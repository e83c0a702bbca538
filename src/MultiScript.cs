/*
 * Runs a Unity multiplayer screen over Google Play real-time rooms. Start subscribes handlers to
 * the GooglePlayRTM actions and the GooglePlayConnection events, and OnDestroy removes the same
 * set, so the two lists must stay in step. Room and invitation callbacks move the MultiMenu flow
 * along, and Update redraws the participant list every frame. Peers exchange short UTF-8 strings
 * through SendData. OnGCDataReceived turns each received string into a menu step, a game-end
 * result in MainScript, or an opponent score.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using UnionAssets.FLE;

public class MultiScript : AndroidNativeExampleBase {
	public TextMesh display;
	/// <summary>
	/// Update adds one to this each frame while it is zero or more. DrawParticipants sets it to -1
	/// when reading the room throws, which stops the counting for good.
	/// </summary>
	private int count;
	/// <summary>
	/// OnInvite sets this and OnInvDialogComplete reads it on accept, so only the most recent
	/// invitation is kept.
	/// </summary>
	public string inviteId;

	void Start () {
		count = 0;
		GooglePlayRTM.ActionInvitationReceived += OnInvite;
		GooglePlayRTM.ActionRoomCreated += OnRoomCreated;
		GooglePlayRTM.ActionInvitationBoxUIClosed += OnInviteClosed;
		GooglePlayRTM.ActionWatingRoomIntentClosed += OnWaitingRoomClosed;
		GooglePlayRTM.ActionDisconnectedFromRoom += OnDisconnectedFromRoom;
		GooglePlayRTM.ActionLeftRoom += OnRoomLeft;
		
		GooglePlayConnection.instance.addEventListener ("player_connected", OnPlayerConnected);
		GooglePlayConnection.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		GooglePlayConnection.instance.addEventListener("connection_result_received", OnConnectionResult);
		
		// Covers a connection made before the listener above was added, so the status bar still
		// shows it.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected ();
		}
		
		GooglePlayRTM.ActionDataRecieved += OnGCDataReceived;
	}
	
	void OnDestroy () {
		GooglePlayRTM.ActionInvitationReceived -= OnInvite;
		GooglePlayRTM.ActionRoomCreated -= OnRoomCreated;
		GooglePlayRTM.ActionInvitationBoxUIClosed -= OnInviteClosed;
		GooglePlayRTM.ActionWatingRoomIntentClosed -= OnWaitingRoomClosed;
		GooglePlayRTM.ActionDisconnectedFromRoom -= OnDisconnectedFromRoom;
		GooglePlayRTM.ActionLeftRoom -= OnRoomLeft;
		
		GooglePlayConnection.instance.removeEventListener ("player_connected", OnPlayerConnected);
		GooglePlayConnection.instance.removeEventListener ("player_disconnected", OnPlayerDisconnected);
		GooglePlayConnection.instance.removeEventListener("connection_result_received", OnConnectionResult);
		
		// Removes every handler that Start added, so the static RTM actions stop calling back into
		// this destroyed object.
		GooglePlayRTM.ActionDataRecieved -= OnGCDataReceived;
	}
	
	public void ConnectButtonPress () {
		Debug.Log ("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());
		// Only the connected state disconnects; every other state, including one still connecting,
		// calls connect.
		if (GooglePlayConnection.state ==GPConnectionState.STATE_CONNECTED) {
			SA_StatusBar.text = "Disconnecting from Play Service...";
			GooglePlayConnection.instance.disconnect ();
		} else {
			SA_StatusBar.text = "Connecting to Play Service...";
			GooglePlayConnection.instance.connect ();
		}
	}
	public void OnDisconnectedFromRoom () {
		AndroidNative.ShowToastNotification("Ondisconnected from room in multi",3);
		MultiMenu.disconnectedFromRoom();
	}
	
	public void OnRoomLeft (GP_RTM_Result result) {
		AndroidNative.ShowToastNotification("On Room Left"+result.ToString(),3);
		MultiMenu.disconnectedFromRoom();
	}
	public void ShowWatingRoom () {
		GooglePlayRTM.instance.ShowWaitingRoomIntent ();
	}
	
	public void findMatch () {
		// isAllReady later counts a room as ready only with exactly two participants.
		int maxPlayers = 1;
		int minPlayers = 1;
		int playerGroup = 0;
		GooglePlayRTM.instance.FindMatch (minPlayers, maxPlayers, playerGroup);
	}
	
	
	public void InviteFriends () {
		int maxPlayers = 1;
		int minPlayers = 1;
		GooglePlayRTM.instance.OpenInvitationBoxUI (minPlayers, maxPlayers);
	}
	
	public void SendHello () {	
		string str = "hello world";
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] bytes = encoding.GetBytes(str);
		GooglePlayRTM.instance.SendDataToAll (bytes, GP_RTM_PackageType.RELIABLE);
	}
	
	
	/// <summary>
	/// OnGCDataReceived on the other side decodes with UTF-8 and matches exact strings such as
	/// "start_game_now" and "decline", or parses an integer score, so both sides must spell them
	/// the same.
	/// </summary>
	public void SendData (string s) {	
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] bytes = encoding.GetBytes(s);
		GooglePlayRTM.instance.SendDataToAll (bytes, GP_RTM_PackageType.RELIABLE);
	}
	 
	public void LeaveRoom () {
		GooglePlayRTM.instance.LeaveRoom ();
	}
	
	
	public void DrawParticipants () {
		string str = string.Empty;
		
		try {
		
			UpdateGameState ("Room State: " + GooglePlayRTM.instance.currentRoom.status.ToString());
			
			// Uses the name of the player known to GooglePlayManager, or else the participant's
			// own name. Each entry starts on a new line.
			foreach (GP_Partisipant p in GooglePlayRTM.instance.currentRoom.partisipants) {
				
				GooglePlayerTemplate template = GooglePlayManager.instance.GetPlayerById(p.playerId);
				
				str = str + "\nn:" + (template != null ? template.name : p.name);
				
			}
		} catch (System.Exception ex) {
			// Any exception here stops the counter in Update. The partial string built so far is
			// still shown below.
			count = -1;
		}
		
		str = str + "\nRoom Status:\n" + GooglePlayRTM.instance.currentRoom.status.ToString();
		
		ModifyText.setString (str);
	}
		
	public void UpdateGameState (string msg) {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (count >= 0) {
			count++;
		}
	
		// Rebuilds the participant text and pushes it every frame.
		DrawParticipants ();
		
		// GetKey stays true while Escape is held, so HidePreloader runs on every frame of the
		// press.
		if(Input.GetKey(KeyCode.Escape)) {
            AndroidNativeUtility.HidePreloader();
    	}
	}

	public void OnPlayerDisconnected () {
		SA_StatusBar.text = "Player Diconnected";
	}
	
	public void OnPlayerConnected () {
		SA_StatusBar.text = "Player Connected";
	}
	
	public void OnConnectionResult (CEvent e)  {
		

		GooglePlayConnectionResult result = e.data as GooglePlayConnectionResult;
		SA_StatusBar.text = "ConnectionResul:  " + result.code.ToString();	
		Debug.Log(result.code.ToString ());
	}

	public void OnInviteClosed (AndroidActivityResult result) {
		// The preloader stays up until a data package, a room-created callback, Escape or the
		// stopLoading coroutine hides it.
		if (result.IsSucceeded) {
			AndroidNativeUtility.ShowPreloader ("Waiting for connection", " Please Wait...");
		} else {
		}
	}
	
	public void OnWaitingRoomClosed (AndroidActivityResult result) {
		// Only failure is acted on, and the menu treats it as a disconnect from the room.
		if (result.IsSucceeded) {
		} else {
			//connection failed
			MultiMenu.disconnectedFromRoom();
		}
	}
	
	
	public void OnInvite (string invitationId) {
		
		// A new invitation replaces any earlier one that was not answered.
		inviteId = invitationId;
		
		AndroidDialog dialog = AndroidDialog.Create ("Invite", "You have new invite from firend", "Start Playing", "Open Inbox");
		dialog.OnComplete += OnInvDialogComplete;
	}
	
	
	
	public void OnRoomCreated (GP_GamesStatusCodes code) {
		
		AndroidNativeUtility.HidePreloader ();

		SA_StatusBar.text = "Room Create Result:  " + code.ToString();

		// Compares the enum's name as text, so only STATUS_OK counts as success. Every other code
		// shows the failure toast.
		if (code.ToString () == "STATUS_OK") {
			MultiMenu.roomCreated();
			ShowWatingRoom ();


		} else {
			AndroidNative.ShowToastNotification("Failed, Please check your Internet Connection !", 3);
		}
	}
	
	public void OnInvDialogComplete(AndroidDialogResult result) {
		
		switch (result) {
		case AndroidDialogResult.YES:
			
			GooglePlayRTM.instance.AcceptInviteToRoom (inviteId);
			MultiMenu.roomJoined(); 
			// Outside the MultiMenu scene the level is loaded through FirstMenu. Inside it, the
			// menu moves straight to its room-created state.
			if (UnityEngine.Application.loadedLevelName != "MultiMenu") {
				FirstMenu.loadMultiLevel();
			} else {
				MultiMenu.roomCreated();
			}
				
			break;
			
		case AndroidDialogResult.NO:
			GooglePlayRTM.instance.OpenInvitationInBoxUI ();
			break;
			
		}
		
		
	}
	
	public void OnGCDataReceived (GP_RTM_Network_Package package) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		// Example: the bytes sent by SendHello decode to "hello world". That matches no command
		// and fails int.Parse below, so it is ignored.
		string str = encoding.GetString(package.buffer);
		
		string partisipantId = package.participantId;
		
		GP_Partisipant p = GooglePlayRTM.instance.currentRoom.GetPartisipantById(package.participantId);
		if (p != null) {
			GooglePlayerTemplate template = GooglePlayManager.instance.GetPlayerById(p.playerId);
			
			if (template!=null) {
				 
				partisipantId = template.name;
			}
		}

		// Any incoming package hides the preloader, whatever it contains.
		AndroidNativeUtility.HidePreloader();
		if (str == "start") {
			MultiMenu.startReceived();
		}
		else if (str == "start_game") {
			MultiMenu.startGameReceived();
		}
		else if (str == "start_game_now") {
			MultiMenu.startGameReceivedNow();
		}
		//lost game , lost state
		else if (str == "lost"){
			// The opponent sent "lost" while game_state is 0, so this side records OppCrash and
			// ends the game at once.
			if (MainScript.game_state == Constant.IN_GAME_STATE) {
				MainScript.multi_game_end_state = (int)MultiGameEndState.OppCrash;
				MainScript.endGame();
			}
		}
		//time out
		else if (str == "end"){
			// While this side is still in game, the opponent's "end" is recorded as OppWin.
			// Otherwise the result is decided only while multi_game_end_state is still 0, so a
			// repeated "end" cannot add a second point to the match score.
			if (MainScript.game_state == Constant.IN_GAME_STATE) {
				MainScript.multi_game_end_state = (int)MultiGameEndState.OppWin;
			}else {
				if (MainScript.multi_game_end_state == 0) {
					// Example: Score 12 against opponent_score 9 gives PlayerWin and adds one to the
					// match score, 9 against 9 gives Tie, and 8 against 9 gives OppWin.
					if (MainScript.Score > MainScript.opponent_score) {
						MultiMenu.setScore(MultiMenu.getScore()+1);
						MainScript.multi_game_end_state = (int)MultiGameEndState.PlayerWin;
					}else if (MainScript.Score == MainScript.opponent_score) {
						MainScript.multi_game_end_state = (int)MultiGameEndState.Tie;
					}else {
						MainScript.multi_game_end_state = (int)MultiGameEndState.OppWin;
					}
				}
			}
		} else if (str == "decline"){
			MultiMenu.requestDeclined();
		}
		
		else {
			try {
				// Example: "42" calls updateOpponentScore(42). A non-numeric or out-of-range
				// string throws, and the package is dropped with nothing shown.
				int score = int.Parse (str);
				MainScript.updateOpponentScore(score);
			}catch (System.Exception ex) {
			}
		}
		
	}
	
	public int getParticipants () {
		
		int i = 0;
		
		
		foreach (GP_Partisipant p in GooglePlayRTM.instance.currentRoom.partisipants) {
			i++;
		}
		
		// Counts by walking the list, so an empty room gives 0.
		return i;
		
	}
	
	public string getParticipantName () {
		foreach (GP_Partisipant p in GooglePlayRTM.instance.currentRoom.partisipants) {
			// Returns the first participant's name. "no participants" comes back only when the
			// list is empty.
			return string.Empty + p.name;
		}
		
		return "no participants";
		
	}
	
	
	///method will stop loading after 10 secs
	public void stopLoadingFunction () {
		// The coroutine is started by its name as a string, so this text must match the method
		// stopLoading exactly.
		StartCoroutine ("stopLoading");
	}
	
	public IEnumerator stopLoading () {
		yield return new WaitForSeconds (10.0f);
		AndroidNativeUtility.HidePreloader ();
	}
	
	public bool isAllReady () {
		bool ready = true;
		
		int i = 0;
		
		// Ready needs exactly two participants, both with STATUS_JOINED, in a room with
		// ROOM_STATUS_ACTIVE. Example: two participants, one of them not yet joined, gives false.
		foreach (GP_Partisipant p in GooglePlayRTM.instance.currentRoom.partisipants) {
			
			if (p.status.ToString() != "STATUS_JOINED") {
				ready = false;
			}
			i += 1;
		}
		if (GooglePlayRTM.instance.currentRoom.status.ToString() != "ROOM_STATUS_ACTIVE") {
			ready = false;
		}	
		
		// Example: three joined participants in an active room still give false.
		if (i != 2) {
			ready = false;
		}
		
		
		return ready;
	}
	
	public void StartGameReceived () {
		// The answer arrives in OnStartGameDialogComplete.
		AndroidDialog dialog = AndroidDialog.Create ("Start Game ? ", "Your friend wants to start the game", "Start Playing", "Cancel");
		dialog.OnComplete += OnStartGameDialogComplete;
	}
	
	
	
	public void OnStartGameDialogComplete(AndroidDialogResult result) {
		
		AndroidNative.ShowToastNotification("result:"+result.ToString(), 3);
		switch (result) {
		case AndroidDialogResult.YES:

			// Sends "start_game_now", which runs MultiMenu.startGameReceivedNow on the peer, and
			// then resets the values and loads MultiScene here.
			SendData ("start_game_now");
			MainScript.resetValues();
			UnityEngine.Application.LoadLevel ("MultiScene");
			AndroidNative.ShowToastNotification ("result2:" + result.ToString (), 3);
			break;
			
		case AndroidDialogResult.NO:
			
			SendData ("decline");
			break;
		}

		// Results other than YES and NO skip the switch. These four also send "decline", so the
		// peer's MultiMenu.requestDeclined runs. Example: closing the dialog gives CLOSED, which
		// sends "decline".
		if (result == AndroidDialogResult.DECLINED ||result == AndroidDialogResult.CLOSED ||result == AndroidDialogResult.RATED ||result == AndroidDialogResult.REMIND ) {
			SendData("decline");
			AndroidNative.ShowToastNotification("result:"+result.ToString(), 3);
		}
	}
	
}
