// Stand-in for Google Play games services (a game's server and a sign-in service): connection,
// leaderboards and real-time rooms, kept in this process. The services answer on a later frame,
// as a server does; the other player is played from the player program (`peer ...`).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnionAssets.FLE;

public enum GPConnectionState
{
	STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED
}

public enum GP_GamesStatusCodes
{
	STATUS_OK, STATUS_NETWORK_ERROR
}

public enum GPBoardTimeSpan
{
	ALL_TIME
}

public enum GPCollectionType
{
	GLOBAL
}

public enum GP_RTM_PackageType
{
	RELIABLE
}

public enum GP_RTM_RoomStatus
{
	ROOM_STATUS_NONE, ROOM_STATUS_WAITING, ROOM_STATUS_ACTIVE
}

public enum GP_RTM_ParticipantStatus
{
	STATUS_JOINED
}

public class GooglePlayConnectionResult
{
	public GP_GamesStatusCodes code;

	public bool IsSuccess { get { return code == GP_GamesStatusCodes.STATUS_OK; } }
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	/// <summary>Set by the player's option --offline: connecting fails.</summary>
	internal static bool offline;
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	readonly List<KeyValuePair<string, Delegate>> listeners = new List<KeyValuePair<string, Delegate>> ();

	public void addEventListener (string name, Action handler)
	{
		listeners.Add (new KeyValuePair<string, Delegate> (name, handler));
	}

	public void addEventListener (string name, Action<CEvent> handler)
	{
		listeners.Add (new KeyValuePair<string, Delegate> (name, handler));
	}

	public void removeEventListener (string name, Action handler)
	{
		listeners.Remove (new KeyValuePair<string, Delegate> (name, handler));
	}

	public void removeEventListener (string name, Action<CEvent> handler)
	{
		listeners.Remove (new KeyValuePair<string, Delegate> (name, handler));
	}

	void Dispatch (string name, object data)
	{
		foreach (KeyValuePair<string, Delegate> l in listeners.Where (l => l.Key == name).ToArray ()) {
			if (l.Value is Action handler)
				handler ();
			else
				((Action<CEvent>)l.Value) (new CEvent { data = data });
		}
	}

	/// <summary>
	/// This stub shows no sign-in screen, and the result on a later frame depends only on the
	/// offline flag. The plugin instead signs the player in to Google Play games services.
	/// </summary>
	public void connect ()
	{
		state = GPConnectionState.STATE_CONNECTING;
		Engine.Later (() => {
			GooglePlayConnectionResult result = new GooglePlayConnectionResult {
				code = offline ? GP_GamesStatusCodes.STATUS_NETWORK_ERROR : GP_GamesStatusCodes.STATUS_OK
			};
			state = result.IsSuccess ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
			if (result.IsSuccess)
				Dispatch ("player_connected", null);
			if (ActionConnectionResultReceived != null)
				ActionConnectionResultReceived (result);
			Dispatch ("connection_result_received", result);
		});
	}

	public void disconnect ()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		Dispatch ("player_disconnected", null);
	}
}

public class GPScore
{
	public long score;
}

public class GPLeaderBoard
{
	internal long best;

	/// <summary>
	/// Both arguments are ignored in this stub. The score is the best one submitted in this
	/// process, not one loaded from the service.
	/// </summary>
	public GPScore GetCurrentPlayerScore (GPBoardTimeSpan span, GPCollectionType collection)
	{
		return new GPScore { score = best };
	}
}

public class GooglePlayerTemplate
{
	public string name;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard> ();

	/// <summary>
	/// Nothing is fetched in this stub. Success only mirrors the connection state, and the boards
	/// are those scored in this process, while the plugin loads them from the service.
	/// </summary>
	public void LoadLeaderBoards ()
	{
		Engine.Report ("leaderboard: boards loaded (" + boards.Count + ")");
		bool connected = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		Engine.Later (() => {
			if (ActionLeaderboardsLoaded != null)
				ActionLeaderboardsLoaded (new GooglePlayResult { isSuccess = connected });
		});
	}

	public GPLeaderBoard GetLeaderBoard (string id)
	{
		return boards.TryGetValue (id, out GPLeaderBoard board) ? board : null;
	}

	/// <summary>Keeps the best score of each board.</summary>
	public void SubmitScoreById (string id, long score)
	{
		GPLeaderBoard board = GetLeaderBoard (id) ?? (boards [id] = new GPLeaderBoard ());
		board.best = Math.Max (board.best, score);
		Engine.Report ("leaderboard: " + score + " submitted to " + id);
	}

	/// <summary>
	/// This stub only reports the board, while the plugin opens the service's leaderboard screen.
	/// </summary>
	public void ShowLeaderBoardById (string id)
	{
		GPLeaderBoard board = GetLeaderBoard (id);
		Engine.Report ("leaderboard: " + id + " shown, best score " + (board == null ? "none" : board.best.ToString ()));
	}

	public GooglePlayerTemplate GetPlayerById (string playerId)
	{
		GP_Partisipant p = GooglePlayRTM.instance.currentRoom.partisipants.FirstOrDefault (x => x.playerId == playerId);
		return p == null ? null : new GooglePlayerTemplate { name = p.name };
	}
}

public class GP_Partisipant
{
	public string id;
	public string playerId;
	public string name;
	public GP_RTM_ParticipantStatus status;
}

public class GP_RTM_Room
{
	public GP_RTM_RoomStatus status;
	public List<GP_Partisipant> partisipants = new List<GP_Partisipant> ();

	public GP_Partisipant GetPartisipantById (string id)
	{
		return partisipants.FirstOrDefault (p => p.id == id);
	}
}

public class GP_RTM_Network_Package
{
	public byte[] buffer;
	public string participantId;
}

public class GP_RTM_Result
{
	public GP_GamesStatusCodes status;

	public override string ToString () { return status.ToString (); }
}

/// <summary>Real-time rooms of two: this player and the other one, whom the player program plays.</summary>
public class GooglePlayRTM : SA_Singleton<GooglePlayRTM>
{
	public static event Action<string> ActionInvitationReceived;
	public static event Action<GP_GamesStatusCodes> ActionRoomCreated;
	public static event Action<AndroidActivityResult> ActionInvitationBoxUIClosed;
	public static event Action<AndroidActivityResult> ActionWatingRoomIntentClosed;
	public static event Action ActionDisconnectedFromRoom;
	public static event Action<GP_RTM_Result> ActionLeftRoom;
	public static event Action<GP_RTM_Network_Package> ActionDataRecieved;

	public GP_RTM_Room currentRoom = new GP_RTM_Room ();
	bool waitingRoomOpen;

	static GP_Partisipant Joined (string name)
	{
		return new GP_Partisipant { id = "p_" + name, playerId = name, name = name, status = GP_RTM_ParticipantStatus.STATUS_JOINED };
	}

	void NewRoom (GP_RTM_RoomStatus status, params GP_Partisipant[] members)
	{
		currentRoom = new GP_RTM_Room { status = status };
		currentRoom.partisipants.Add (Joined ("me"));
		currentRoom.partisipants.AddRange (members);
	}

	/// <summary>The service makes no room for a player who is not signed in.</summary>
	bool SignedOut ()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			return false;
		Engine.Later (() => {
			if (ActionRoomCreated != null)
				ActionRoomCreated (GP_GamesStatusCodes.STATUS_NETWORK_ERROR);
		});
		return true;
	}

	/// <summary>
	/// All three arguments are ignored in this stub. The room holds only this player until a peer
	/// joins, while the plugin's auto-match fills the room from the service.
	/// </summary>
	public void FindMatch (int minPlayers, int maxPlayers, int playerGroup)
	{
		if (SignedOut ())
			return;
		Engine.Later (() => {
			NewRoom (GP_RTM_RoomStatus.ROOM_STATUS_WAITING);
			Engine.Report ("room: created, waiting for the other player");
			if (ActionRoomCreated != null)
				ActionRoomCreated (GP_GamesStatusCodes.STATUS_OK);
		});
	}

	public void OpenInvitationBoxUI (int minPlayers, int maxPlayers)
	{
		Engine.Report ("invitation box opened");
		Engine.Later (() => {
			if (ActionInvitationBoxUIClosed != null)
				ActionInvitationBoxUIClosed (new AndroidActivityResult (true));
		});
		FindMatch (minPlayers, maxPlayers, 0);
	}

	/// <summary>
	/// No screen opens in this stub. The flag only lets the next PeerJoin report that the waiting
	/// room closed.
	/// </summary>
	public void ShowWaitingRoomIntent ()
	{
		waitingRoomOpen = true;
		Engine.Report ("waiting room opened");
	}

	public void OpenInvitationInBoxUI ()
	{
		Engine.Report ("invitation inbox opened");
	}

	/// <summary>
	/// This stub only reports the text, so nobody receives the bytes, while the plugin sends them
	/// to the room's other participants. The package type is ignored.
	/// </summary>
	public void SendDataToAll (byte[] data, GP_RTM_PackageType type)
	{
		bool nobody = currentRoom.partisipants.Count < 2;
		Engine.Report ("data sent: " + Encoding.UTF8.GetString (data) + (nobody ? " (to nobody)" : ""));
	}

	public void LeaveRoom ()
	{
		currentRoom = new GP_RTM_Room ();
		Engine.Report ("room: left");
		Engine.Later (() => {
			if (ActionLeftRoom != null)
				ActionLeftRoom (new GP_RTM_Result { status = GP_GamesStatusCodes.STATUS_OK });
		});
	}

	public void AcceptInviteToRoom (string invitationId)
	{
		if (SignedOut ())
			return;
		Engine.Later (() => {
			NewRoom (GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE, Joined (invitationId));
			Engine.Report ("room: joined the room of " + invitationId);
		});
	}

	/// <summary>`peer join NAME`: the other player joins the room.</summary>
	internal void PeerJoin (string name)
	{
		Engine.Later (() => {
			currentRoom.partisipants.Add (Joined (name));
			currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE;
			Engine.Report ("room: " + name + " joined");
			if (waitingRoomOpen && ActionWatingRoomIntentClosed != null)
				ActionWatingRoomIntentClosed (new AndroidActivityResult (true));
			waitingRoomOpen = false;
		});
	}

	/// <summary>`peer send TEXT`: a message from the other player.</summary>
	internal void PeerSend (string text)
	{
		Engine.Later (() => {
			GP_Partisipant peer = currentRoom.partisipants.Skip (1).FirstOrDefault ();
			if (ActionDataRecieved != null)
				ActionDataRecieved (new GP_RTM_Network_Package { buffer = Encoding.UTF8.GetBytes (text), participantId = peer == null ? "" : peer.id });
		});
	}

	/// <summary>`peer invite ID`: an invitation from the other player arrives.</summary>
	internal void PeerInvite (string invitationId)
	{
		Engine.Later (() => {
			if (ActionInvitationReceived != null)
				ActionInvitationReceived (invitationId);
		});
	}

	/// <summary>`peer leave`: the other player leaves, and this side is disconnected from the room.</summary>
	internal void PeerLeave ()
	{
		Engine.Later (() => {
			currentRoom = new GP_RTM_Room ();
			Engine.Report ("room: the other player left");
			if (ActionDisconnectedFromRoom != null)
				ActionDisconnectedFromRoom ();
		});
	}
}
