// Stand-in for the Unity engine, which cannot run here: the host's own part. The program that plays
// the host builds each scene, registers the prefabs, sets the input and runs the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frameCount;

		/// <summary>The objects of the scene, active or not, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		/// <summary>True while a scene is built: Awake waits until the whole scene is there.</summary>
		public static bool building;
		/// <summary>Builds the named scene's objects; set by the host program.</summary>
		public static Action<string> BuildScene;
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>Every exception a script threw; the engine logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		/// <summary>Every sound played, as "source: clip", until the host clears it.</summary>
		public static readonly List<string> played = new List<string>();

		/// <summary>Back to a fresh start: no scene, no prefabs, time and input at rest, PlayerPrefs empty.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Remove(g);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); prefabs.Clear(); played.Clear(); errors.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Time.time = Time.deltaTime = Time.smoothDeltaTime = 0;
			Time.timeScale = 1;
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); heldLastFrame.Clear();
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			AudioListener.volume = 1;
			PlayerPrefs.Clear();
		}

		/// <summary>Takes the object out of the scene and keeps it for Resources.Load and Instantiate.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.isAsset = true;
			foreach (GameObject part in Tree(g)) objects.Remove(part);
			prefabs[g.name] = g;
			return g;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) Input.held.Add(key); else Input.held.Remove(key);
		}

		/// <summary>Clears the scene and builds the named one, then wakes its active objects.</summary>
		public static void Load(string level)
		{
			pendingLevel = null;
			foreach (GameObject g in objects.ToList()) Remove(g);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
			Application.loadedLevelName = level;
			building = true;
			try { BuildScene(level); }
			finally { building = false; }
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Awake(c);
		}

		/// <summary>One frame of dt seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float dt = 0.02f)
		{
			frameCount++;
			Time.deltaTime = Time.smoothDeltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = new HashSet<KeyCode>(Input.held.Except(heldLastFrame));
			Input.up = new HashSet<KeyCode>(heldLastFrame.Except(Input.held));
			heldLastFrame.Clear(); heldLastFrame.UnionWith(Input.held);

			List<MonoBehaviour> behaviours = objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
			if (Time.deltaTime > 0)
			{
				Each(behaviours, "FixedUpdate");
				foreach (GameObject g in objects.ToList())
				{
					Rigidbody body = g.GetComponent<Rigidbody>();
					if (body != null && g.activeInHierarchy) g.transform.position += body.velocity * Time.deltaTime;
				}
			}
			Each(behaviours, "Update");
			foreach (Invocation i in invokes.ToList())
				if (Time.time >= i.due)
				{
					invokes.Remove(i);
					if (i.owner != null) Call(i.owner, i.method);
				}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (frameCount >= c.wakeFrame && Time.time >= c.wakeTime) Step(c);
			}
			Each(behaviours, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
				if (Time.time >= d.Value)
				{
					destroyQueue.Remove(d);
					if (d.Key is GameObject) Remove((GameObject)d.Key);
					else if (d.Key is Component) { d.Key.destroyed = true; ((Component)d.Key).gameObject.components.Remove((Component)d.Key); }
				}
			if (pendingLevel != null) Load(pendingLevel);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, method);
		}

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform child in g.transform)
				foreach (GameObject part in Tree(child.gameObject)) yield return part;
		}

		static void Remove(GameObject g)
		{
			foreach (GameObject part in Tree(g).ToList())
			{
				foreach (MonoBehaviour b in part.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
				part.destroyed = true;
				foreach (Component c in part.components) c.destroyed = true;
				objects.Remove(part);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (GameObject part in Tree(g).ToList())
				if (part.activeInHierarchy) foreach (Component c in part.components.ToList()) Awake(c);
		}

		/// <summary>Calls the named method, private or public, with the value if it takes one; false if there is none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				IEnumerator routine = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, the exception is logged and the other scripts go on.
				errors.Add(e.InnerException);
				Debug.Log("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace.Split('\n')[0]);
			}
			return true;
		}

		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.wakeFrame = frameCount + 1;
			c.wakeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
		}

		/// <summary>Copies the object with its children and components; references into the copied tree point at the copies.</summary>
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (!building) AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) { Component n = c.CopyTo(g); g.components.Add(n); map[c] = n; }
			foreach (Transform child in source.transform) CopyTree(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}

		/// <summary>The public fields the Inspector would keep: values, strings, engine objects and arrays of them.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			Func<object, object> remap = v => v != null && map.ContainsKey(v) ? map[v] : v;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					Array array = v as Array;
					if (array != null)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i)), i);
						f.SetValue(to, copy);
					}
					else if (v is Object || v is string || f.FieldType.IsValueType) f.SetValue(to, remap(v));
				}
		}
	}
}
