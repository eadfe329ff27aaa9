using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the program afresh, with empty progress, and plays commands as a user would.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test gets its own prefs file, so progress never carries from one test to the next.
	/// Dispose deletes the file.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter printed = new StringWriter ();

	protected GameTest () {
		// The prefs file is set before Reset and Start so that the fresh program reads only this
		// file. Output is redirected before Start so that lines printed at startup are counted
		// too.
		EngineHost.PlayerPrefsFile = prefs;
		EngineHost.Reset ();
		Console.SetOut (printed);
		Host.Start ();
	}

	public void Dispose () {
		Console.SetOut (console);
		File.Delete (prefs);
	}

	// Plays the commands, one a line; returns what the last one showed.
	protected string Do (string commands) {
		string shown = null;
		foreach (string line in commands.Split ('\n')) {
			shown = Host.Run (line);
			// Any answer starting with "error" fails the test and names the line that caused it.
			// Tests that expect an error call Host.Run directly.
			Assert.False (shown != null && shown.StartsWith ("error"), line + ": " + shown);
		}
		return shown;
	}

	protected static int Pref (string key) {
		return PlayerPrefs.GetInt (key);
	}

	protected int Count (string print) {
		// This counts whole lines that contain the text. "[Ad] interstitial" therefore counts
		// interstitials of every id.
		return printed.ToString ().Split ('\n').Count (l => l.Contains (print));
	}

	protected static GameObject Find (string path) {
		return Host.Find (path);
	}

	// From the home page to stage n.
	protected void PlayStage (int n) {
		// Groups hold ten stages each: stages 1-10 are in group 0 and 11-20 in group 1. For
		// example, n = 13 gives (13 - 1) / 10 = 1.
		Do ("click Canvas/Footer/Stage\nwait 1\nclick Canvas/Groups/" + (n - 1) / 10 + "\nclick Canvas/Details/Content/" + n + "\nwait 1");
	}

	// A line from the player downwards, of about `length` world units.
	protected void Draw (float length) {
		Do ("down 300 1300");
		// Each half unit moves the pointer 50 pixels down from y 1300, so Draw (2f) makes four
		// moves and ends at y 1100 before lifting at 1000.
		for (float drawn = 0.5f; drawn <= length; drawn += 0.5f) {
			Do ("move 300 " + (1300 - drawn * 100));
		}
		Do ("up 300 1000");
	}

	protected void DrawAndStart (float length) {
		Draw (length);
		Do ("click Canvas/Start");
	}

	// Waits, a tenth of a second at a time, until the object shows the text.
	protected void WaitFor (string path, string text) {
		// This gives up after 200 waits, about 20 seconds of game time. The Assert then reports
		// the last text seen.
		for (int i = 0; i < 200 && Do ("text " + path) != text; i++) {
			Do ("wait 0.1");
		}
		Assert.Equal (text, Do ("text " + path));
	}

	protected void ReachGoal () {
		// Five seconds is enough for the result page that callers read next.
		Do ("touch Canvas/GamePanel/Player(Clone) Canvas/GamePanel/Goal(Clone)\nwait 5");
	}
}
