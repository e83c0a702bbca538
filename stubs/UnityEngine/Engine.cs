// Stand-in for the engine's runtime (UnityEngine): the frame loop that sends the scripts their
// messages by name, runs coroutines, finds contacts between colliders, destroys objects and loads
// scenes at the end of a frame. Time is game time: each frame is 1 / targetFrameRate seconds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<Action> later = new List<Action> ();
		internal static bool building;
		internal static float time;
		internal static int frame;
		internal static int? pendingLevel;
		/// <summary>Builds the objects of a scene by its build index; set by the scene stand-in.</summary>
		internal static Action<int> sceneBuilder;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static string lastLog;

		internal static int FrameRate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

		/// <summary>The one place where what would reach the person playing is printed.</summary>
		internal static void Report (string line)
		{
			// A script that logs the same line every frame is printed once.
			if (line.StartsWith ("log: ")) {
				if (line == lastLog)
					return;
				lastLog = line;
			}
			Console.WriteLine (line);
		}

		/// <summary>Runs an answer of an outside service on the next frame.</summary>
		internal static void Later (Action action)
		{
			later.Add (action);
		}

		internal static Type FindType (string name)
		{
			return typeof(Engine).Assembly.GetTypes ().First (t => t.Name == name && typeof(Component).IsAssignableFrom (t));
		}

		internal static MethodInfo FindMethod (Type type, string name, int parameters)
		{
			if (methods.TryGetValue ((type, name, parameters), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == parameters);
			return methods [(type, name, parameters)] = found;
		}

		/// <summary>Sends a message by name; a script's exception is printed and the frame goes on.</summary>
		internal static void Send (Component c, string message, object argument = null)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed)
				return;
			MethodInfo m = FindMethod (b.GetType (), message, argument == null ? 0 : 1);
			if (m == null)
				return;
			try {
				m.Invoke (b, argument == null ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				ReportException (e.InnerException, b.GetType ().Name + "." + message);
			}
		}

		internal static void ReportException (Exception e, string where)
		{
			Report ("exception: " + e.GetType ().Name + ": " + e.Message + " (in " + where + ")");
		}

		internal static void Advance (MonoBehaviour b, Coroutine c)
		{
			c.lastFrame = frame;
			try {
				if (!c.routine.MoveNext ())
					b.coroutines.Remove (c);
				else
					c.wakeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
			} catch (Exception e) {
				b.coroutines.Remove (c);
				ReportException (e, b.GetType ().Name + " coroutine");
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ())
				.Where (b => b.enabled && !b.destroyed).ToList ();
		}

		static void SendAll (string message)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send (b, message);
		}

		internal static IEnumerable<Collider> LiveColliders ()
		{
			return objects.Where (g => g.activeInHierarchy && !g.transform.hidden)
				.SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled && !c.destroyed).ToList ();
		}

		internal static Bounds BoundsOf (Matrix4x4 m, Vector3 min, Vector3 max)
		{
			Vector3 lo = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue), hi = lo * -1;
			for (int i = 0; i < 8; i++) {
				Vector3 p = m.MultiplyPoint (new Vector3 ((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z));
				lo = new Vector3 (Math.Min (lo.x, p.x), Math.Min (lo.y, p.y), Math.Min (lo.z, p.z));
				hi = new Vector3 (Math.Max (hi.x, p.x), Math.Max (hi.y, p.y), Math.Max (hi.z, p.z));
			}
			return new Bounds { min = lo, max = hi };
		}

		static bool Overlap (Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}

		/// <summary>A collider on an object with a Rigidbody that comes to overlap another one: OnCollisionEnter to both.</summary>
		static void Contacts ()
		{
			List<Collider> live = LiveColliders ().ToList ();
			List<Bounds> boxes = live.Select (c => c.WorldBounds ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live [i], b = live [j];
					if ((a.rigidbody == null && b.rigidbody == null) || a.gameObject == b.gameObject || !Overlap (boxes [i], boxes [j]))
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					foreach (Component c in a.gameObject.components.ToArray ())
						Send (c, "OnCollisionEnter", new Collision { collider = b });
					foreach (Component c in b.gameObject.components.ToArray ())
						Send (c, "OnCollisionEnter", new Collision { collider = a });
				}
			touching.Clear ();
			touching.UnionWith (now);
		}

		/// <summary>One frame: answers, Start, FixedUpdate, contacts, Update, coroutines, OnGUI, then destroys and a scene load.</summary>
		internal static void Step ()
		{
			frame++;
			time += 1f / FrameRate;
			Action[] answers = later.ToArray ();
			later.Clear ();
			foreach (Action a in answers) {
				try {
					a ();
				} catch (Exception e) {
					ReportException (e, "a service's answer");
				}
			}
			for (List<MonoBehaviour> fresh; (fresh = Behaviours ().Where (b => !b.started).ToList ()).Count > 0;)
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Send (b, "Start");
				}
			SendAll ("FixedUpdate");
			Contacts ();
			SendAll ("Update");
			foreach (MonoBehaviour b in Behaviours ())
				foreach (Coroutine c in b.coroutines.ToArray ())
					if (c.lastFrame < frame && time >= c.wakeAt - 1e-4f && b.coroutines.Contains (c))
						Advance (b, c);
			GUI.drawn.Clear ();
			SendAll ("OnGUI");
			GUI.pressed = null;
			foreach (Object o in destroyQueue.ToArray ())
				DestroyNow (o);
			destroyQueue.Clear ();
			if (pendingLevel.HasValue) {
				int level = pendingLevel.Value;
				pendingLevel = null;
				LoadLevel (level);
			}
		}

		static void DestroyNow (Object o)
		{
			Component c = o as Component;
			if (c != null) {
				if (c is Transform)
					o = c.gameObject;
				else {
					Send (c, "OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove (c);
					return;
				}
			}
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray ())
				DestroyNow (child.gameObject);
			foreach (Component part in g.components.ToArray ())
				Send (part, "OnDestroy");
			g.destroyed = true;
			foreach (Component part in g.components)
				part.destroyed = true;
			if (g.transform.parent != null)
				g.transform.parent.children.Remove (g.transform);
			objects.Remove (g);
		}

		/// <summary>Every object not kept by DontDestroyOnLoad goes, and the scene stand-in builds the new scene.</summary>
		internal static void LoadLevel (int index)
		{
			if (index < 0 || index >= Application.levels.Length) {
				Report ("exception: no scene with that name or index");
				return;
			}
			foreach (GameObject g in objects.Where (g => g.transform.parent == null && !g.kept).ToArray ())
				DestroyNow (g);
			touching.Clear ();
			Application.loadedLevel = index;
			int first = objects.Count;
			building = true;
			try {
				sceneBuilder (index);
			} finally {
				building = false;
			}
			Report ("scene loaded: " + Application.loadedLevelName);
			foreach (GameObject g in objects.Skip (first).ToArray ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray ())
						Send (c, "Awake");
		}

		/// <summary>Application.Quit: OnApplicationQuit to every script, then the program ends.</summary>
		internal static void Quit ()
		{
			foreach (MonoBehaviour b in Behaviours ())
				Send (b, "OnApplicationQuit");
			Report ("quit");
			Console.Out.Flush ();
			Environment.Exit (0);
		}
	}
}
