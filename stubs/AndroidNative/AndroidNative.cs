// Stand-in for the Android plugin's native UI and helpers: singletons, toasts, dialogs, popups,
// the preloader and the status bar. Nothing is shown: each thing that would reach the person
// playing is reported through Engine.Report, and a dialog waits for the player's `dialog` command.
using System;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
	}
}

/// <summary>One kept object per type, made the first time that it is asked for.</summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T made;

	public static T instance {
		get {
			if (!made) {
				GameObject g = new GameObject (typeof(T).Name);
				DontDestroyOnLoad (g);
				made = g.AddComponent<T> ();
			}
			return made;
		}
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode ()
	{
	}
}

public class AndroidNativeExampleBase : MonoBehaviour
{
}

public static class AndroidNative
{
	public static void ShowToastNotification (string text, int duration)
	{
		Engine.Report ("toast: " + text);
	}
}

public static class AndroidNativeUtility
{
	static bool shown;

	public static void ShowPreloader (string title, string message)
	{
		shown = true;
		Engine.Report ("preloader shown: " + title + " - " + message);
	}

	public static void HidePreloader ()
	{
		if (shown)
			Engine.Report ("preloader hidden");
		shown = false;
	}
}

public static class SA_StatusBar
{
	public static string text { get; set; }
}

public enum AndroidDialogResult
{
	YES, NO, DECLINED, CLOSED, RATED, REMIND
}

/// <summary>A two-button dialog; the player program answers the open one with `dialog yes` or `dialog no`.</summary>
public class AndroidDialog
{
	internal static AndroidDialog open;
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create (string title, string message, string yes, string no)
	{
		Engine.Report ("dialog: " + title + " - " + message + " [" + yes + " / " + no + "]");
		return open = new AndroidDialog ();
	}

	internal static bool Answer (bool yes)
	{
		AndroidDialog d = open;
		open = null;
		if (d != null && d.OnComplete != null)
			d.OnComplete (yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		return d != null;
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create (string title, string message)
	{
		Engine.Report ("message: " + title + " - " + message);
		return new AndroidMessage ();
	}
}

public class AndroidRateUsPopUp
{
	public static AndroidRateUsPopUp Create (string title, string message, string url)
	{
		Engine.Report ("popup: " + title + " - " + message + " (" + url + ")");
		return new AndroidRateUsPopUp ();
	}
}

public class AndroidActivityResult
{
	public bool IsSucceeded { get; private set; }

	public AndroidActivityResult (bool succeeded) { IsSucceeded = succeeded; }
}
