// Stand-in for the Unity engine, which cannot run here: only the members the game's scripts call.
// No rendering, no audio output and no physics simulation: each keeps what the scripts set and read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Material() { name = "Material"; }
		public Material(Material source) { name = source.name; color = source.color; }
		/// <summary>
		/// The property name is ignored and the main color is always set, while Unity sets only the
		/// named shader property.
		/// </summary>
		public void SetColor(string propertyName, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public override string ToString() { return GetType().Name + " enabled " + enabled + " color " + material.color; }
		internal override Component CopyTo(GameObject target)
		{
			Renderer copy = (Renderer)base.CopyTo(target);
			copy.material = new Material(material);
			return copy;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		string shown = "";
		/// <summary>As in the engine, setting the text of a destroyed TextMesh throws.</summary>
		public string text { get { return shown; } set { if (destroyed) throw new MissingReferenceException("The TextMesh " + name + " has been destroyed"); shown = value; } }
		public override string ToString() { return "TextMesh \"" + text + "\""; }
	}

	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public override string ToString() { return "ParticleSystem emission " + enableEmission; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; what is played is written to Host.played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Host.played.Add(name + (clip != null ? ": " + clip.name : "")); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.played.Add(name + ": " + (clip != null ? clip.name : "(none)")); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	/// <summary>Keeps its named clips and which one plays, and which is queued after it.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public string playing = "", queued = "";

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName });
			if (this.clip == null) this.clip = clip;
		}
		public bool Play() { return Play(clip != null ? clip.name : (states.Count > 0 ? states[0].name : "")); }
		public bool Play(string animation) { playing = animation; queued = ""; return true; }
		public void Stop() { playing = ""; queued = ""; }
		/// <summary>
		/// The stub switches to the animation at once, while Unity blends into it over a fade time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFadeQueued(string animation) { queued = animation; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		internal override Component CopyTo(GameObject target)
		{
			Animation copy = (Animation)base.CopyTo(target);
			copy.states = states.Select(s => new AnimationState { name = s.name, speed = s.speed }).ToList();
			return copy;
		}
		public override string ToString() { return "Animation playing " + playing; }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	/// <summary>Each physics step moves the body by its velocity; forces change the velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float drag, mass = 1;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// The position is ignored, so no turning results, while Unity also adds torque from the
		/// offset.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		public override string ToString() { return "Rigidbody velocity " + velocity + " constraints " + constraints; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>A unit box scaled by the object's scale, at its position.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public override string ToString() { return GetType().Name + " enabled " + enabled; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { collider = this };
			float t;
			if (!Intersect(ray.origin, ray.direction, out t) || t > maxDistance) return false;
			hitInfo.distance = t;
			hitInfo.point = ray.origin + ray.direction * t;
			return true;
		}

		/// <summary>Distance along a unit direction to the box; a ray that starts inside it does not hit.</summary>
		internal bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 c = transform.position, s = transform.lossyScale;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { direction.x, direction.y, direction.z };
			float[] h = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (Math.Abs(o[i]) > h[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}
	public class BoxCollider : Collider { }

	/// <summary>Keeps only what the scripts set on a wheel.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		public override string ToString() { return "WheelCollider motorTorque " + motorTorque + " brakeTorque " + brakeTorque + " steerAngle " + steerAngle; }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedBelow = 4 }

	public class CharacterController : Collider
	{
		/// <summary>Moves the object; a downward move stops on the top of a collider's box below it.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			// Only downward moves are stopped, so sideways or upward moves pass through colliders,
			// while Unity's CharacterController collides in every direction.
			if (motion.y <= 0)
			{
				foreach (Collider c in Physics.Colliders(-1))
				{
					if (c == this || c.isTrigger) continue;
					Vector3 p = c.transform.position, s = c.transform.lossyScale;
					float top = p.y + Math.Abs(s.y) / 2;
					bool over = Math.Abs(to.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(to.z - p.z) <= Math.Abs(s.z) / 2;
					if (over && top <= from.y + 1e-3f && top >= to.y - 1e-3f)
					{
						to.y = top;
						flags = CollisionFlags.CollidedBelow;
					}
				}
			}
			transform.position = to;
			return flags;
		}
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders(int layerMask)
		{
			// A mask of -1 includes every layer, so Raycast with no mask also hits the Ignore
			// Raycast layer, which Unity's default mask leaves out.
			return Host.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		/// <summary>The nearest enabled collider box on the ray within distance, on the layers of the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit hit;
				if (c.Raycast(ray, out hit, distance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
	}

	/// <summary>An orthographic view along the camera's forward.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The stub camera is always orthographic, while a Unity camera is perspective unless set
		/// otherwise.
		/// </summary>
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float pixelHeight { get { return rect.height * Screen.height; } }
		public float aspect { get { return rect.width * Screen.width / pixelHeight; } }
		float PixelsPerUnit { get { return pixelHeight / 2 / orthographicSize; } }
		Vector2 Centre { get { return new Vector2(rect.x * Screen.width + rect.width * Screen.width / 2, rect.y * Screen.height + pixelHeight / 2); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Centre.x) / PixelsPerUnit, (position.y - Centre.y) / PixelsPerUnit, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Centre.x + local.x * PixelsPerUnit, Centre.y + local.y * PixelsPerUnit, local.z);
		}

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera mainCamera { get { return main; } }
		public override string ToString() { return "Camera rect " + rect; }
	}
}
