/*
 * Main resets the engine with a preferences file, registers the scenes and prefabs, loads scene 0
 * and steps once, then passes each input line to Run until the engine quits or input ends. Run
 * takes the first word as the command and the rest as its argument, and turns it into taps, drags,
 * keys, waits or queries on the scene. Show prints the shown panels and the sounds that can be
 * heard.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: registers the scenes and prefabs, loads the menu and runs the game on commands read
/// from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Reset("PlayerPrefs.txt");
		Scenes.Register();
		Engine.LoadLevel(0);
		Engine.Step();
		string line;
		// The loop ends on a quit command or when ReadLine gives null at the end of input.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Only number-parsing errors are caught and reported, so one bad line doesn't end the
			// loop; any other exception still ends the program.
			try { Run(line.Trim()); }
			catch (FormatException) { Console.WriteLine("expected numbers: " + line); }
		}
		// When input runs out without a quit command, the application is still quit once.
		if (!Engine.quit) Application.Quit();
	}

	static void Run(string line)
	{
		// A split into at most two parts keeps the argument whole: "drag 0.5 -1" gives command
		// drag and argument "0.5 -1".
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			// A blank line trims to "" and does nothing.
			case "":
				break;
			case "click":
				if (!UICamera.Tap(arg)) Console.WriteLine("no button " + arg + " on a shown panel");
				break;
			case "drag":
				// The invariant culture parses "0.5" the same in any locale; a doubled space gives
				// an empty piece, and its parse throws a FormatException.
				float[] d = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				// Anything but exactly two numbers is reported the same way as a bad number.
				if (d.Length != 2) throw new FormatException();
				if (!UICamera.Drag("Joystick", new Vector2(d[0], d[1]))) Console.WriteLine("no joystick on a shown panel");
				break;
			case "release":
				UICamera.Release();
				break;
			case "key":
				Engine.PressKey(arg);
				break;
			case "gui":
				if (!Engine.PressGui(arg)) Console.WriteLine("no on-screen button " + arg);
				break;
			case "wait":
				Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			case "where":
				GameObject go = GameObject.Find(arg) ?? GameObject.FindGameObjectWithTag(arg);
				Console.WriteLine(go == null ? "no object " + arg : arg + " at " + go.transform.position);
				break;
			case "prefs":
				Console.WriteLine(Engine.Prefs());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command " + words[0] + "; try click, drag, release, key, gui, wait, show, where, prefs, quit");
				break;
		}
	}

	/// <summary>
	/// The level, each shown panel with its labels' and buttons' texts and colours, and the sounds heard.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		// A panel counts as shown only when it is active in the hierarchy and its alpha is above
		// zero.
		foreach (UIPanel panel in Resources.FindObjectsOfTypeAll(typeof(UIPanel)).Cast<UIPanel>().Where(p => p.gameObject.activeInHierarchy && p.alpha > 0))
		{
			Console.WriteLine("panel " + panel.name);
			foreach (Transform t in panel.gameObject.GetComponentsInChildren<Transform>())
			{
				UIButton button = t.GetComponent<UIButton>();
				UILabel label = t.GetComponent<UILabel>();
				UIButton owner = t.parent.GetComponent<UIButton>();
				// A label that is a button's tweenTarget is printed with that button and skipped
				// as a separate label.
				if (button != null)
				{
					UILabel text = button.tweenTarget.GetComponent<UILabel>();
					Console.WriteLine("  button " + t.name + (text == null ? "" : " \"" + text.text + "\" " + text.color));
				}
				else if (label != null && (owner == null || owner.tweenTarget != t.gameObject))
					Console.WriteLine("  label " + t.name + " \"" + label.text + "\" " + label.color);
			}
		}
		// With the Sound preference off, every volume is 0, so no sound is listed.
		var heard = Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>()
			.Where(s => s.gameObject.activeInHierarchy && s.isPlaying && s.volume > 0 && AudioListener.volume > 0);
		Console.WriteLine("sounds: " + string.Join(", ", heard.Select(s => s.clip.name.Replace("Sounds/", ""))));
	}
}
