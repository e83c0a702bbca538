using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game afresh in its own player process, types the commands and returns what it printed.</summary>
static class Play
{
	public static string Run (string commands, string prefs = null, int seed = 1, string options = "")
	{
		prefs = prefs ?? NewPrefs ();
		string game = Path.Combine (AppContext.BaseDirectory, "Game.dll");
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "\"" + game + "\" --seed " + seed + " --prefs \"" + prefs + "\" " + options) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		using (Process p = Process.Start (start)) {
			p.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			return output;
		}
	}

	public static string NewPrefs (string content = "")
	{
		string path = Path.GetTempFileName ();
		File.WriteAllText (path, content);
		return path;
	}

	static bool started;

	/// <summary>The main menu, with the game run in this process.</summary>
	public static void Menu ()
	{
		if (!started) {
			UnityEngine.Engine.sceneBuilder = Scenes.Build;
			UnityEngine.PlayerPrefs.Open (null);
			started = true;
		}
		UnityEngine.Engine.LoadLevel (0);
		UnityEngine.Engine.Step ();
	}

	/// <summary>What the i-th command printed (0: the start).</summary>
	public static string Step (string output, int i)
	{
		return ("\n" + output).Split ("\n> ") [i];
	}
}
