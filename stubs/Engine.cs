// Stand-in for the game engine's player loop (UnityEngine): the frame, levels and coroutines, and
// the members that only the host and the tests use to drive the engine stand-in (level builders,
// one frame, input, the last frame's GUI, saved preferences in a file, a reset for tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		// The host's builder for each level index.
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		// The labels and buttons of the last frame's OnGUI.
		public static List<string> gui = new List<string>();
		public static bool quitting { get; internal set; }

		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool building, unusedClick;
		internal static int pendingLevel = -1;
		static int frameCount;
		static List<Routine> routines = new List<Routine>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();
		static Vector3? click;
		static Touch? nextTouch;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float until;
		}

		// Input for the next frame.
		public static void Key(KeyCode key) { pressed.Add(key); tapped.Add(key); }
		public static void Hold(KeyCode key) { pressed.Add(key); }
		public static void Release(KeyCode key) { released.Add(key); }
		public static void Click(float x, float y) { click = new Vector3(x, y, 0); }
		public static void SetTouch(TouchPhase phase, float x, float y) { nextTouch = new Touch { phase = phase, position = new Vector2(x, y) }; }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		static void TakeInput()
		{
			Input.down = pressed;
			Input.up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>(tapped);
			tapped.Clear();
			Input.held.UnionWith(Input.down);
			Input.held.ExceptWith(Input.up);
			Input.mouseDown = unusedClick = click != null;
			if (click != null)
				Input.mousePosition = click.Value;
			click = null;
			// A finger that has begun stays, Stationary, until it ends or is cancelled.
			if (nextTouch != null)
				Input.current = new Touch[] { nextTouch.Value };
			else if (Input.current.Length > 0 && Input.current[0].phase >= TouchPhase.Ended)
				Input.current = new Touch[0];
			else if (Input.current.Length > 0)
				Input.current[0].phase = TouchPhase.Stationary;
			nextTouch = null;
		}

		// One frame of 0.02 s of game time times Time.timeScale.
		public static void Frame()
		{
			frameCount++;
			TakeInput();
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.gameObject.live)
				{
					script.started = true;
					script.Send("Start", null);
				}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner)
					routines.Remove(r);
				else if (frameCount >= r.frame && Time.time >= r.until)
				{
					routines.Remove(r);
					try
					{
						Resume(r.owner, r.steps);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + e);
					}
				}
			gui.Clear();
			Each("OnGUI");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					if (d.Key)
						Object.DestroyNow(d.Key);
				}
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		static MonoBehaviour[] Scripts() { return (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour)); }

		static void Each(string message)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script && script.gameObject.live)
					script.Send(message, null);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.
		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			if (!steps.MoveNext())
				return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, steps = steps, frame = frameCount + 1, until = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		// Destroys what DontDestroyOnLoad did not keep, builds the level and wakes what it made.
		public static void Load(int level)
		{
			pendingLevel = -1;
			foreach (GameObject go in GameObject.all.ToArray())
			{
				Transform root = go.transform;
				while ((object)root.parentTransform != null)
					root = root.parentTransform;
				if (!go.destroyed && !root.gameObject.kept)
					Object.DestroyNow(go);
			}
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " loaded");
			building = true;
			levels[level]();
			building = false;
			foreach (GameObject go in GameObject.all.ToArray())
				go.Wake();
		}

		public static void LoadPrefs(string path)
		{
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] kindKeyValue = line.Split('\t');
				if (kindKeyValue[0] == "int")
					PlayerPrefs.SetInt(kindKeyValue[1], int.Parse(kindKeyValue[2]));
				else
					PlayerPrefs.SetString(kindKeyValue[1], kindKeyValue[2]);
			}
		}

		public static void SavePrefs(string path)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in PlayerPrefs.values)
				lines.Add((p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value);
			File.WriteAllLines(path, lines);
		}

		// Starts the tests from a blank engine.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				Object.DestroyNow(go);
			destroys.Clear();
			routines.Clear();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			pressed.Clear();
			released.Clear();
			tapped.Clear();
			click = null;
			nextTouch = null;
			Input.held.Clear();
			Input.current = new Touch[0];
			Input.acceleration = Vector3.zero;
			Time.time = 0;
			Time.timeScale = 1;
			quitting = false;
		}
	}
}
