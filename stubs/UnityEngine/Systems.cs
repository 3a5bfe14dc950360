// Stand-in for the Unity engine, which cannot run here: only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, smoothDeltaTime, time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Tab, Space, A, D, H, S, W, LeftShift, LeftControl, LeftAlt }

	/// <summary>Everything here is set by the host before a frame.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		static KeyCode Key(string name) { return Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().FirstOrDefault(k => k.ToString().ToLowerInvariant() == name.Replace(" ", "")); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
		public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey(KeyCode.Space); }

		/// <summary>Vertical is W and S, Horizontal D and A; the mouse axes stay at rest.</summary>
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Vertical") return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
			if (axisName == "Horizontal") return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
			return 0;
		}
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.txt in the working folder, which the next start reads.</summary>
	public static class PlayerPrefs
	{
		internal const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return values;
			}
		}

		internal static void Clear() { values = new Dictionary<string, string>(); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			return Values.TryGetValue(key, out s) ? int.Parse(s) : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered under that name, else a text file under Resources/ beside the program.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>The level is built by the host at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		/// <summary>Levels are local, so always whole.</summary>
		public static float GetStreamProgressForLevel(string levelName) { return 1; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Console.WriteLine("DrawRay " + start + " " + dir); }
	}
}
