// Stand-in for the iTween animation plug-in, which cannot be had here: a small replacement with only
// the members the game calls. Each tween is a component on its target that runs on scaled time after
// its delay; the camera fade is the alpha of the fade object's material.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }

	/// <summary>The fade object that CameraFadeAdd makes; its material's alpha is the fade amount.</summary>
	public static GameObject cameraFade;

	enum Kind { Move, Rotate, Fade }
	Kind kind;
	Vector3 from, to;
	float time, delay, elapsed;
	EaseType easeType;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static void Add(GameObject target, Kind kind, Vector3 to, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.to = to;
		tween.time = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.Contains("delay") ? System.Convert.ToSingle(args["delay"]) : 0;
		tween.easeType = args.Contains("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, Kind.Move, position, Hash("time", time)); }

	public static void RotateTo(GameObject target, Hashtable args) { Add(target, Kind.Rotate, (Vector3)args["rotation"], args); }

	public static GameObject CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<MeshRenderer>().material.color = new Color(0, 0, 0, 0);
		}
		return cameraFade;
	}

	public static void CameraFadeTo(Hashtable args) { Add(cameraFade, Kind.Fade, new Vector3(System.Convert.ToSingle(args["amount"]), 0, 0), args); }

	void Update()
	{
		if (elapsed + Time.deltaTime < delay) { elapsed += Time.deltaTime; return; }
		if (!begun)
		{
			begun = true;
			elapsed = 0;
			from = Read();
			if (kind == Kind.Rotate)
				for (int i = 0; i < 3; i++) to = Set(to, i, Get(from, i) + ((Get(to, i) - Get(from, i)) % 360 + 540) % 360 - 180);
		}
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0, 1);
		float eased = easeType == EaseType.easeInOutQuad ? (t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)) : t;
		Write(Vector3.Lerp(from, to, eased));
		if (t >= 1) Destroy(this);
	}

	static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	static Vector3 Set(Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; return v; }

	Vector3 Read()
	{
		if (kind == Kind.Move) return transform.position;
		if (kind == Kind.Rotate) return transform.eulerAngles;
		return new Vector3(renderer.material.color.a, 0, 0);
	}

	void Write(Vector3 value)
	{
		if (kind == Kind.Move) transform.position = value;
		else if (kind == Kind.Rotate) transform.eulerAngles = value;
		else { Color c = renderer.material.color; c.a = value.x; renderer.material.color = c; }
	}
}
