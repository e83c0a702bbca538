// Stand-in for the engine's static services (UnityEngine): time, input, screen, application,
// player prefs, resources, random numbers, the debug log, the immediate-mode GUI and ray casts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// Returns game time, the same as time, whereas Unity's realtimeSinceStartup follows the
		/// wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.time; } }
		/// <summary>
		/// This is a fixed 1 / FrameRate, where Unity measures the real length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / Engine.FrameRate; } }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	/// <summary>What the player program taps or presses holds for one frame.</summary>
	public static class Input
	{
		internal static KeyCode down, up, held;
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown (KeyCode key) { return key == down; }
		public static bool GetKeyUp (KeyCode key) { return key == up; }
		public static bool GetKey (KeyCode key) { return key == held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480, where Unity gives the real window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Application
	{
		/// <summary>The build order of the scenes.</summary>
		internal static readonly string[] levels = {
			"MenuFinal", "Main", "MultiMenu", "TrainCrossing11", "TrainCrossing12", "TrainCrossing13", "TrainCrossing14", "MultiScene"
		};

		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return levels [loadedLevel]; } }

		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name)
		{
			Engine.pendingLevel = Array.IndexOf (levels, name);
		}

		public static void OpenURL (string url)
		{
			// Only prints the address, where Unity opens it in the browser.
			Engine.Report ("page opened: " + url);
		}

		public static void Quit ()
		{
			Engine.Quit ();
		}
	}

	/// <summary>Kept in the file that the player program names, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		static string path;

		internal static void Open (string file)
		{
			path = file;
			values.Clear ();
			if (path != null && File.Exists (path))
				foreach (string line in File.ReadAllLines (path)) {
					int eq = line.LastIndexOf ('=');
					if (eq > 0)
						values [line.Substring (0, eq)] = int.Parse (line.Substring (eq + 1));
				}
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static int GetInt (string key) { return values.TryGetValue (key, out int v) ? v : 0; }

		public static void SetInt (string key, int value)
		{
			// Each SetInt rewrites the file at once, where Unity writes prefs on PlayerPrefs.Save
			// or on quitting.
			values [key] = value;
			if (path != null)
				File.WriteAllLines (path, values.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Blank placeholders for the project's resources.</summary>
	public static class Resources
	{
		public static Object Load (string path)
		{
			if (path == "GUISkin")
				return new GUISkin { name = path };
			if (path == "car1" || path == "car2" || path == "car3")
				return new Texture2D { name = path };
			return null;
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load (path) as T;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, where Unity seeds its generator
		/// differently each run.
		/// </summary>
		internal static System.Random source = new System.Random (0);

		public static int Range (int min, int max) { return max <= min ? min : source.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)(source.Next () / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Report ("log: " + message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	/// <summary>Records what is drawn in a frame; a button is pressed by the player program.</summary>
	public static class GUI
	{
		internal static List<string> drawn = new List<string> ();
		internal static string pressed;

		public static GUISkin skin { get; set; }

		public static void Box (Rect r, string text) { drawn.Add ("box: " + text); }
		public static void Box (Rect r, string text, GUIStyle style) { Box (r, text); }
		public static void Label (Rect r, string text) { drawn.Add ("label: " + text); }
		public static void Label (Rect r, string text, GUIStyle style) { Label (r, text); }

		public static bool Button (Rect r, string text)
		{
			drawn.Add ("button: " + text);
			return text == pressed;
		}
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			return Raycast (ray, out hit, float.MaxValue, -1);
		}

		/// <summary>Box colliders of active, unhidden objects in the layer mask; the nearest hit wins.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit ();
			bool found = false;
			foreach (Collider c in Engine.LiveColliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast (ray, out RaycastHit h) || h.distance > distance)
					continue;
				if (!found || h.distance < hit.distance)
					hit = h;
				found = true;
			}
			return found;
		}
	}
}
