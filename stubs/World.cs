// Stand-in for the Unity engine: math, box colliders and rays, and sound, animation, UI and the camera as
// records that a person can read on the console. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns zero for vectors too short
		/// to normalize.
		/// </summary>
		public Vector3 normalized => this / magnitude;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			var a = axis.normalized * (float)Math.Sin (angle * Mathf.Deg2Rad / 2);
			return new Quaternion (a.x, a.y, a.z, (float)Math.Cos (angle * Mathf.Deg2Rad / 2));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color (1, 0, 0, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f, 1);
	}

	// A box the size of size round its object's position.
	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal bool Overlaps (Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = size + other.size;
			return Math.Abs (d.x) * 2 < s.x && Math.Abs (d.y) * 2 < s.y && Math.Abs (d.z) * 2 < s.z;
		}

		// Where the ray enters the box; a ray that starts inside the box does not hit it.
		internal bool Hit (Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 o = origin - transform.position, h = size / 2;
			float[] os = { o.x, o.y, o.z }, ds = { direction.x, direction.y, direction.z }, hs = { h.x, h.y, h.z };
			float near = 0, far = float.MaxValue;
			distance = 0;
			if (Math.Abs (o.x) < h.x && Math.Abs (o.y) < h.y && Math.Abs (o.z) < h.z)
				return false;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds[i]) < 1e-6f) {
					if (Math.Abs (os[i]) > hs[i])
						return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public class CharacterController : Collider
	{
		public void Move (Vector3 motion)
		{
			// Moves by the whole motion and never stops at other colliders, unlike Unity, where
			// colliders block Move.
			transform.position += motion;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform => collider.transform;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static List<Collider> Colliders ()
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders ())
				if (c.Hit (origin, direction.normalized, out float d) && d <= maxDistance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d };
			return hitInfo.collider != null;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Raycast (origin, direction, out _, maxDistance);
		}

		// Boxes that begin to overlap: OnTriggerEnter to both if either is a trigger, else OnCollisionEnter.
		internal static void Touch ()
		{
			var all = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && all[i].Overlaps (all[j]))
						now.Add ((all[i], all[j]));
			// Contacts need no Rigidbody here, unlike Unity, which sends these events only when
			// one of the pair has one.
			foreach (var (a, b) in now.Where (p => !Engine.contacts.Contains (p)))
				if (a.isTrigger || b.isTrigger) {
					Engine.Send (a.gameObject, "OnTriggerEnter", b);
					Engine.Send (b.gameObject, "OnTriggerEnter", a);
				} else {
					Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Engine.Send (b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			Engine.contacts = now;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1)
		{
			// Only logs the clip's name and volume, where Unity plays the clip from a temporary
			// object at the position.
			Debug.Log ("[sound] " + clip?.name + " at volume " + volume + (AudioListener.pause ? " (paused)" : ""));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
	}

	// The clip playing now; the host's side adds the clips.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this[string name] => states.GetValueOrDefault (name);

		public void AddClip (AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { clip = clip };
		}

		public void Play (string animation)
		{
			if (states.ContainsKey (animation))
				clip = states[animation].clip;
			else
				Debug.LogError ("The animation state " + animation + " could not be played because it couldn't be found!");
		}

		public void CrossFade (string animation, float fadeLength)
		{
			// Switches clips at once and ignores fadeLength, where Unity blends over that time.
			Play (animation);
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			// Stores any name, unlike Unity, which warns when the parameter does not exist.
			bools[name] = value;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class Canvas : Behaviour
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class Material : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
	}
}
