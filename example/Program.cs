// The host's part, and the start of the game here: builds the scenes (Scenes.cs), runs the frames and
// hands the scripts touches, keys, tilt and contacts, from typed commands.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	const string Usage = "commands: scene NAME | frames N | tap NAME | drag NAME PIXELS | key NAME[+NAME] FRAMES | tilt X | speed Z | hit A B | leave A B | show | get NAME | quit";

	static void Main()
	{
		Console.WriteLine(Usage);
		Start("MainMenuScene", false);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		PlayerPrefs.Save(); // the engine writes the settings when the game quits
	}

	/// <summary>Loads the scene; a fresh start also forgets every saved setting, as on a new phone.</summary>
	public static void Start(string scene, bool fresh = true)
	{
		if (fresh) Host.Reset();
		Host.BuildScene = Scenes.Build;
		Host.Load(scene);
	}

	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "scene": Host.Load(w[1]); break;
			case "frames": Frames(int.Parse(w[1])); break;
			case "tap": Tap(string.Join(" ", w.Skip(1))); break;
			case "drag": Drag(string.Join(" ", w.Skip(1).Take(w.Length - 2)), float.Parse(w[w.Length - 1])); break;
			case "key": Key(w[1], int.Parse(w[2])); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); break;
			case "speed": Speed(float.Parse(w[1])); break;
			case "hit": Contact(w[1], w[2], true); break;
			case "leave": Contact(w[1], w[2], false); break;
			case "show": Console.Write(Show()); break;
			case "get": Console.Write(Get(string.Join(" ", w.Skip(1)))); break;
			default: Console.WriteLine(Usage); break;
		}
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Step();
	}

	/// <summary>An object by name (or path "Parent/Child"), else the TextMesh showing that text; active and on-screen ones first.</summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		GameObject root = Host.Objects.Where(g => g.name == path[0]).OrderBy(g => !g.activeInHierarchy).ThenBy(g => !OnScreen(g)).FirstOrDefault();
		if (root != null && path.Length > 1) { Transform t = root.transform.Find(string.Join("/", path.Skip(1))); root = t != null ? t.gameObject : null; }
		if (root == null) root = Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Where(t => t.text == name).Select(t => t.gameObject).OrderBy(g => !OnScreen(g)).FirstOrDefault();
		if (root == null) throw new ArgumentException("no object " + name);
		return root;
	}

	static bool OnScreen(GameObject g)
	{
		if (Camera.main == null) return false;
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static void Touch(TouchPhase phase, Vector3 at, Vector3 delta)
	{
		Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = at, deltaPosition = delta } };
		Step();
	}

	/// <summary>A finger down and up on the object, where Camera.main shows it.</summary>
	public static void Tap(string name)
	{
		Vector3 at = Camera.main.WorldToScreenPoint(Find(name).transform.position);
		Touch(TouchPhase.Began, at, Vector3.zero);
		Touch(TouchPhase.Ended, at, Vector3.zero);
		Input.touches = new Touch[0];
	}

	/// <summary>A finger down on the object, moved up and right by pixels over five frames, lifted in a sixth.</summary>
	public static void Drag(string name, float pixels)
	{
		Vector3 at = Camera.main.WorldToScreenPoint(Find(name).transform.position), step = new Vector3(pixels / 6, pixels / 6, 0);
		Touch(TouchPhase.Began, at, Vector3.zero);
		for (int i = 0; i < 5; i++) { at += step; Touch(TouchPhase.Moved, at, step); }
		Touch(TouchPhase.Ended, at + step, step);
		Input.touches = new Touch[0];
	}

	/// <summary>Holds the keys (names joined by '+') for the frames; they are let go at the next frame.</summary>
	public static void Key(string names, int frames)
	{
		if (heldKeys.Length > 0) Step();
		heldKeys = names.Split('+').Select(n => (KeyCode)Enum.Parse(typeof(KeyCode), n, true)).ToArray();
		foreach (KeyCode key in heldKeys) Host.SetKey(key, true);
		for (int i = 0; i < frames; i++) Host.Frame();
	}

	static KeyCode[] heldKeys = new KeyCode[0];

	/// <summary>One frame, after letting go of the keys that were held.</summary>
	static void Step()
	{
		foreach (KeyCode key in heldKeys) Host.SetKey(key, false);
		heldKeys = new KeyCode[0];
		Host.Frame();
	}

	/// <summary>The car's forward speed, the physics the engine stand-in lacks.</summary>
	public static void Speed(float z)
	{
		Rigidbody body = Find("PlayerCar").rigidbody;
		body.velocity = new Vector3(body.velocity.x, body.velocity.y, z);
	}

	/// <summary>A contact between two objects: a trigger if either collider is one, else a collision.</summary>
	public static void Contact(string a, string b, bool enter)
	{
		Collider ca = Find(a).collider, cb = Find(b).collider;
		bool trigger = ca.isTrigger || cb.isTrigger;
		foreach (Collider[] pair in new[] { new[] { ca, cb }, new[] { cb, ca } })
		{
			if (!enter) pair[0].SendMessage("OnTriggerExit", pair[1], SendMessageOptions.DontRequireReceiver);
			else if (!trigger) pair[0].SendMessage("OnCollisionEnter", new Collision { collider = pair[1] }, SendMessageOptions.DontRequireReceiver);
			else
			{
				pair[0].SendMessage("OnTriggerEnter", pair[1], SendMessageOptions.DontRequireReceiver);
				if (pair[0] != null && pair[1] != null) pair[0].SendMessage("OnTriggerStay", pair[1], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>The level, the time, every active text, what the previewer shows and what played since the last show.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat("level {0}, time {1:F2}, time scale {2}, volume {3}\n", Application.loadedLevelName, Time.time, Time.timeScale, AudioListener.volume);
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>()) s.AppendFormat("text {0}: {1}\n", t.name, t.text);
		foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled)) s.AppendFormat("text {0}: {1}\n", t.name, t.text);
		foreach (Previewer p in Object.FindObjectsOfType(typeof(Previewer)).Cast<Previewer>())
			foreach (Transform shown in p.transform)
			{
				ZombieRunnerCar car = shown.GetComponent<ZombieRunnerCar>();
				string mounted = car != null && car.mountPoint.childCount > 0 ? " with " + car.mountPoint.Cast<Transform>().First().name : "";
				s.AppendFormat("previewer shows {0}{1} at scale {2:F1}\n", shown.name, mounted, shown.localScale.x);
			}
		if (iTween.cameraFade != null) s.AppendFormat("camera fade {0:F2}\n", iTween.cameraFade.renderer.material.color.a);
		s.AppendFormat("played: {0}\n", string.Join(", ", Host.played));
		Host.played.Clear();
		return s.ToString();
	}

	/// <summary>Where the object is, whether it is active, and each of its components.</summary>
	public static string Get(string name)
	{
		GameObject g = Find(name);
		StringBuilder s = new StringBuilder();
		s.AppendFormat("{0}: position {1} rotation {2} scale {3} active {4}\n", g.name, g.transform.position, g.transform.eulerAngles, g.transform.localScale, g.activeInHierarchy);
		foreach (Component c in g.GetComponents(typeof(Component)))
		{
			bool described = c.GetType().GetMethod("ToString").DeclaringType != typeof(Object);
			Behaviour b = c as Behaviour;
			s.AppendFormat("  {0}{1}\n", described ? c.ToString() : c.GetType().Name, b != null && !b.enabled ? " (disabled)" : "");
		}
		return s.ToString();
	}
}
