// The example host: does Unity's part on the engine stand-in. It starts in scene 0 and plays the
// commands read from standard input, one a line; the README lists them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Interpolated numbers in the show output, such as depth and the heading angle, use the
		// current culture, so fixing it here keeps a dot as the decimal point on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Install();
		Engine.Load("0");
		string line;
		// QuitRequested is checked before each read, so once a script calls Application.Quit no
		// further line is read.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				// A failed command does not end the run. Engine.Call invokes with
				// DoNotWrapExceptions, so a script's own exception message arrives here as it was
				// thrown.
				Console.WriteLine($"cannot use '{line}': {e.Message}");
			}
		}
		if (Engine.QuitRequested)
			Console.WriteLine("quit");
	}

	/// <summary>
	/// Plays one command; a blank line or one starting with # is skipped.
	/// </summary>
	public static void Execute(string line)
	{
		// Only spaces separate words. A missing argument, as in a bare "load", throws
		// IndexOutOfRangeException, which Main reports like any other error.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		switch (words[0])
		{
			case "load":
				// This is checked before Engine.Load because Load unloads the current scene first
				// and only then looks up the builder.
				if (!Scenes.All.ContainsKey(words[1]))
					throw new ArgumentException("no scene " + words[1]);
				Engine.Load(words[1]);
				break;
			case "press":
				foreach (string key in words.Skip(1))
					Engine.Press(Key(key));
				break;
			case "release":
				foreach (string key in words.Skip(1))
					Engine.Release(Key(key));
				break;
			case "wait":
				// Seconds become whole frames: 0.2 / 0.02 gives 10 frames, and rounding absorbs
				// float error such as 9.9999. Math.Round rounds halves to even, so 0.01 gives 0
				// frames and 0.03 gives 2.
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.c_Step); i > 0 && !Engine.QuitRequested; i--)
					Engine.Frame();
				break;
			case "enter":
			case "exit":
				// Triggers get the other object's Collider. A collider is added to objects that
				// lack one, and it stays on them.
				Contact(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2], ColliderOf);
				break;
			case "hit":
				Contact("OnCollisionEnter", words[1], words[2], other => new Collision(other));
				break;
			case "click":
				Click(Find(words[1]), words[2]);
				break;
			case "select":
				GameObject menu = Find(words[1]);
				Dropdown dropdown = menu.GetComponent<Dropdown>();
				if (dropdown == null || !Scenes.DropdownBindings.ContainsKey(menu.name))
					throw new ArgumentException("no dropdown on " + words[1]);
				// The value is not range-checked here. Setting it and then calling the bound
				// method plays the part of the dropdown's change event.
				dropdown.value = int.Parse(words[2]);
				Click(menu, Scenes.DropdownBindings[menu.name]);
				break;
			case "show":
				Show(words.Skip(1).ToArray());
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	private static void Click(GameObject target, string method)
	{
		// Only public methods are searched, as a UI button would require. The call also fails when
		// no script on the object is running.
		if (!Engine.Send(target, method, null, true))
			throw new ArgumentException($"no running public method {method} on {target.name}");
	}

	private static GameObject Find(string name)
	{
		return Engine.Find(name) ?? throw new ArgumentException("no object " + name);
	}

	private static KeyCode Key(string name)
	{
		// Enum.TryParse is case-sensitive and accepts numeric strings. IsDefined rejects numbers
		// outside KeyCode, so "42" fails while "3" becomes D.
		if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
			throw new ArgumentException("no key " + name);
		return key;
	}

	/// <summary>
	/// The scripts of both objects get the message, each with what it is told of the other.
	/// </summary>
	private static void Contact(string message, string nameA, string nameB, Func<GameObject, object> about)
	{
		// Both names are resolved before anything is sent, so an unknown name sends nothing.
		GameObject a = Find(nameA), b = Find(nameB);
		Engine.Send(a, message, about(b));
		// Each Send ends by loading any scene a script requested. If a's handler loads a scene, b
		// is unloaded unless it is kept, and its scripts no longer run.
		Engine.Send(b, message, about(a));
	}

	private static Collider ColliderOf(GameObject o)
	{
		return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
	}

	/// <summary>
	/// One line for the scene, then one for each named object.
	/// </summary>
	private static void Show(string[] names)
	{
		string line = "scene " + Engine.Scene;
		GameObject score1 = Engine.Find("Score1"), score2 = Engine.Find("Score2");
		if (score1 != null)
			line += $" | score {score1.GetComponent<Text>().text} {score2.GetComponent<Text>().text}";
		GameObject main = Engine.Find("MainCamera"), level = Engine.Find("LevelCamera");
		if (main != null)
			line += $" | depth main {main.GetComponent<Camera>().depth} level {level.GetComponent<Camera>().depth}";
		GameManager manager = GameManager.GetInstance();
		if (manager != null)
			line += $" | winner {manager.winningPlayer} loser {manager.losingPlayer}";
		if (RenderSettings.skybox != null)
			line += $" | sky {RenderSettings.skybox.name} rotation {RenderSettings.skybox.GetFloat("_Rotation"):0.##}";
		Console.WriteLine(line);
		// ToArray resolves every name before printing, so one unknown name throws before any
		// object line is written.
		foreach (GameObject o in names.Select(Find).ToArray())
		{
			// Heading in degrees from the forward vector: (0,0,1) gives 0 and (1,0,0) gives 90.
			Vector3 facing = o.transform.rotation * Vector3.forward;
			Rigidbody body = o.GetComponent<Rigidbody>();
			Console.WriteLine($"{o.name}: {(o.activeInHierarchy ? "running" : "not running")} tag {o.tag} layer {o.layer} position {o.transform.position}"
				+ $" rotation {Math.Atan2(facing.x, facing.z) * 180 / Math.PI:0.#}" + (body != null ? $" velocity {body.velocity}" : ""));
		}
	}
}
