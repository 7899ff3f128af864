// Stand-in for the game engine's runtime services (UnityEngine): time, screen, input, levels and
// the application, saved preferences, immediate-mode GUI, logging, resources and coroutine waits.
// Input and the GUI's clicks come from the host or a test through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	// The host's screen, 800 x 480.
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, Space }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	// What the host or a test set for this frame.
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Touch[] current = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quitting = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	// Labels and buttons are recorded for the host's show; a button is true when this frame's
	// click falls in its rect, and the click is then used up.
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { Engine.gui.Add("label: " + text); }
		public static bool Button(Rect position, string text) { return Clicked(position, "button: " + text); }
		public static bool Button(Rect position, Texture image) { return Clicked(position, "button: [" + image + "]"); }

		static bool Clicked(Rect position, string shown)
		{
			Engine.gui.Add(shown);
			if (!Engine.unusedClick || !position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y))
				return false;
			Engine.unusedClick = false;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
