// The start: does the engine player's part. Builds the levels, loads level 0, then runs the
// commands read from standard input (README) until its end or until the game quits.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The optional first argument names a preferences file; it is read before level 0 wakes its
	/// scripts and written back once input ends or the game quits.
	/// </summary>
	static void Main(string[] args)
	{
		Levels.Register();
		if (args.Length > 0)
			Engine.LoadPrefs(args[0]);
		Engine.Load(0);
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
		{
			try
			{
				// Runs of spaces are dropped, and a blank line gives an empty array that the empty
				// case passes over.
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// A missing word, a bad number, or an unknown command or key name lands here; the
				// line is skipped and reading goes on.
				Console.Error.WriteLine("can't run: " + line);
			}
		}
		if (args.Length > 0)
			Engine.SavePrefs(args[0]);
	}

	static void Run(string[] w)
	{
		switch (w.Length == 0 ? "" : w[0])
		{
			case "": break;
			case "frames":
				// For example, frames 50 runs up to 50 frames, stopping early if the game quits.
				for (int i = int.Parse(w[1]); i > 0 && !Engine.quitting; i--)
					Engine.Frame();
				break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(w[1], true)); break;
			case "hold": Engine.Hold(Enum.Parse<KeyCode>(w[1], true)); break;
			case "release": Engine.Release(Enum.Parse<KeyCode>(w[1], true)); break;
			case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
			case "touch": Engine.SetTouch(Enum.Parse<TouchPhase>(w[1], true), Number(w[2]), Number(w[3])); break;
			case "tilt": Engine.Tilt(Number(w[1])); break;
			case "show":
				Console.WriteLine("level " + Application.loadedLevel);
				if (Camera.main != null)
					Console.WriteLine("camera " + Place(Camera.main.transform.position));
				foreach (string shown in Engine.gui)
					Console.WriteLine(shown);
				foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
					Console.WriteLine("text " + text.name + ": " + text.text);
				break;
			case "where":
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
					if (t.name.StartsWith(w[1]))
						Console.WriteLine(t.name + " " + Place(t.position));
				break;
			default: throw new ArgumentException(w[0]);
		}
	}

	/// <summary>
	/// The invariant culture makes 1.5 parse the same in any locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Place(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z); }
}
