// Stand-in for the engine's player on the phone: starts scene 0 and reads typed commands from
// standard input, one a line (taps, keys, GUI buttons, waits, the dialog's answer, the other
// player's moves); what the game does is printed as it happens.
// Options: --seed N (random numbers), --prefs FILE (player prefs), --offline (no games services).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static int Main (string[] args)
	{
		int seed = 0;
		string prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++) {
			if (args [i] == "--seed" && i + 1 < args.Length)
				seed = int.Parse (args [++i]);
			else if (args [i] == "--prefs" && i + 1 < args.Length)
				prefs = args [++i];
			else if (args [i] == "--offline")
				GooglePlayConnection.offline = true;
			else {
				Console.Error.WriteLine ("usage: Game [--seed N] [--prefs FILE] [--offline]");
				return 2;
			}
		}
		// The seed is 0 unless --seed is given, so each run repeats the same random numbers,
		// unlike Unity, which seeds Random differently at each launch.
		UnityEngine.Random.source = new System.Random (seed);
		// PlayerPrefs are kept in this file, unlike on Android, where Unity keeps them in the
		// app's shared preferences.
		PlayerPrefs.Open (prefs);
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadLevel (0);
		Engine.Step ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + line);
			Command (line);
		}
		return 0;
	}

	static void Command (string line)
	{
		int space = line.IndexOf (' ');
		string verb = space < 0 ? line : line.Substring (0, space);
		string rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
		switch (verb) {
		case "tap":
			Tap (rest);
			break;
		case "key":
			if (!Enum.TryParse (rest, out KeyCode key) || key == KeyCode.None) {
				Console.WriteLine ("unknown key: " + rest);
				break;
			}
			Input.down = Input.held = key;
			Engine.Step ();
			Input.down = Input.held = KeyCode.None;
			Input.up = key;
			Engine.Step ();
			Input.up = KeyCode.None;
			break;
		case "button":
			if (!GUI.drawn.Contains ("button: " + rest)) {
				Console.WriteLine ("no button on screen: " + rest);
				break;
			}
			GUI.pressed = rest;
			Engine.Step ();
			break;
		case "wait":
			if (!float.TryParse (rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0) {
				Console.WriteLine ("wait takes seconds: " + rest);
				break;
			}
			for (int frames = (int)Math.Round (seconds * Engine.FrameRate); frames > 0; frames--)
				Engine.Step ();
			break;
		case "show":
			if (rest.Length == 0)
				Show ();
			else
				ShowObject (rest);
			break;
		case "dialog":
			if (rest != "yes" && rest != "no")
				Console.WriteLine ("dialog takes yes or no");
			else if (!AndroidDialog.Answer (rest == "yes"))
				Console.WriteLine ("no dialog is open");
			else
				Engine.Step ();
			break;
		case "peer":
			Peer (rest);
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static bool Visible (GameObject g)
	{
		return g.activeInHierarchy && !g.transform.hidden;
	}

	/// <summary>A touch where the named visible object is on screen, seen through the camera that shows it.</summary>
	static void Tap (string name)
	{
		GameObject target = Engine.objects.FirstOrDefault (g => g.name == name && Visible (g));
		if (target == null) {
			Console.WriteLine ("nothing visible is named " + name);
			return;
		}
		Collider c = target.GetComponent<Collider> ();
		Vector3 point = c != null ? c.WorldBounds ().center : target.transform.position;
		Input.mousePosition = Scenes.CameraOf (target).WorldToScreenPoint (point);
		Input.mouseDown = true;
		Engine.Step ();
		Input.mouseDown = false;
	}

	static void Peer (string rest)
	{
		int space = rest.IndexOf (' ');
		string what = space < 0 ? rest : rest.Substring (0, space);
		string arg = space < 0 ? "" : rest.Substring (space + 1);
		GooglePlayRTM rtm = GooglePlayRTM.instance;
		if (what == "join" && arg.Length > 0)
			rtm.PeerJoin (arg);
		else if (what == "send" && arg.Length > 0)
			rtm.PeerSend (arg);
		else if (what == "invite" && arg.Length > 0)
			rtm.PeerInvite (arg);
		else if (what == "leave")
			rtm.PeerLeave ();
		else {
			Console.WriteLine ("peer takes: join NAME, send TEXT, invite ID, leave");
			return;
		}
		Engine.Step ();
	}

	/// <summary>The scene, the texts it shows, what OnGUI drew, and the objects made at run time.</summary>
	static void Show ()
	{
		Console.WriteLine ("scene: " + Application.loadedLevelName);
		foreach (GameObject g in Engine.objects.Where (Visible)) {
			TextMesh t = g.GetComponent<TextMesh> ();
			Renderer r = g.renderer;
			if (t != null && t.text.Length > 0 && (r == null || r.enabled))
				Console.WriteLine ("text " + g.name + ": " + t.text.Replace ("\n", " | "));
		}
		foreach (string d in GUI.drawn.Where (d => !d.EndsWith (": ")))
			Console.WriteLine ("gui " + d);
		foreach (GameObject g in Engine.objects.Where (g => g.runtimeCopy && g.transform.parent == null))
			Console.WriteLine ("object " + g.name + " at " + g.transform.position);
	}

	static void ShowObject (string name)
	{
		GameObject g = Engine.objects.FirstOrDefault (o => o.name == name);
		if (g == null) {
			Console.WriteLine ("no object is named " + name);
			return;
		}
		Transform t = g.transform;
		Console.WriteLine (name + ": position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale
			+ (g.activeInHierarchy ? ", active" : ", inactive") + (t.hidden ? ", hidden" : ""));
		foreach (Component c in g.components.Skip (1))
			Console.WriteLine ("  " + c.Describe ());
		foreach (Transform child in t.children)
			Console.WriteLine ("  child " + child.name + ": rotation " + child.eulerAngles + (child.gameObject.activeInHierarchy ? "" : ", inactive"));
	}
}
