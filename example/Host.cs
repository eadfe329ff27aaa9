using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does the host's part of Unity. It loads the home page, steps frames and plays the commands read from
// standard input, one a line (see README.md), printing what each shows.
public static class Host
{
	// A tap takes a quarter of a second, the time a finger needs before the next one.
	const float TapSeconds = 0.25f;

	public class CommandError : Exception
	{
		public CommandError (string message) : base (message) {
		}
	}

	public static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string output = Run (line);
			if (output != null) {
				Console.WriteLine (output);
			}
		}
	}

	public static void Start () {
		Scenes.Register ();
		SceneManager.LoadScene (SceneHandler.SceneName.StartPage);
		EngineHost.Step (2);
	}

	// Plays one command; returns what it shows, or null.
	public static string Run (string line) {
		string[] words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return null;
		}
		try {
			switch (words [0]) {
			case "click":
				Tap (Find (Argument (words, 1)));
				return null;
			case "down":
			case "move":
			case "up":
				EngineHost.SetMouse (Number (Argument (words, 1)), Number (Argument (words, 2)), words [0] == "down", words [0] == "up");
				EngineHost.Step ();
				return null;
			case "touch":
				if (!EngineHost.Contact (Find (Argument (words, 1)), Find (Argument (words, 2)))) {
					throw new CommandError ("both objects need a collider to touch");
				}
				EngineHost.Step ();
				return null;
			case "wait":
				EngineHost.Step ((int)Math.Round (Number (Argument (words, 1)) * 60f));
				return null;
			case "text":
				return Text (Find (Argument (words, 1)), words.Length > 2 ? string.Join (" ", words.Skip (2)) : null);
			case "pref":
				string value = PlayerPrefs.GetString (Argument (words, 1));
				return value.Length > 0 ? value : PlayerPrefs.GetInt (words [1]).ToString ();
			case "scene":
				return SceneManager.GetActiveScene ().name;
			default:
				throw new CommandError ("unknown command " + words [0] + " (click, down, move, up, touch, wait, text, pref, scene)");
			}
		} catch (CommandError e) {
			return "error: " + e.Message;
		}
	}

	static string Argument (string[] words, int index) {
		if (words.Length <= index) {
			throw new CommandError (words [0] + " needs " + index + (index == 1 ? " argument" : " arguments"));
		}
		return words [index];
	}

	static float Number (string word) {
		float value;
		if (!float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
			throw new CommandError (word + " is not a number");
		}
		return value;
	}

	// PATH names objects from a scene root down, '/' between names.
	public static GameObject Find (string path) {
		string[] names = path.Split (new[] { '/' }, 2);
		foreach (GameObject root in SceneManager.GetActiveScene ().GetRootGameObjects ().Where (r => r.name == names [0])) {
			Transform found = names.Length == 1 ? root.transform : root.transform.Find (names [1]);
			if (found != null) {
				return found.gameObject;
			}
		}
		throw new CommandError ("no object at " + path);
	}

	static void Tap (GameObject target) {
		if (!target.activeInHierarchy) {
			throw new CommandError (target.name + " is not shown");
		}
		Button button = target.GetComponent<Button> ();
		IPointerDownHandler handler = target.GetComponent<IPointerDownHandler> ();
		if (button != null && button.enabled) {
			button.onClick.Invoke ();
		} else if (handler != null) {
			handler.OnPointerDown (new PointerEventData ());
		} else {
			throw new CommandError (target.name + " takes no tap");
		}
		EngineHost.Step ((int)(TapSeconds * 60f));
	}

	// Shows what the object shows; with a value, types it into the object's input field first.
	static string Text (GameObject target, string typed) {
		if (typed != null) {
			InputField field = target.GetComponent<InputField> ();
			if (field == null) {
				throw new CommandError (target.name + " is no input field");
			}
			field.text = typed;
		}
		return (target.activeInHierarchy ? string.Empty : "(hidden) ") + EngineHost.Describe (target);
	}
}
