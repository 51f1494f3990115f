// Stand-in for the Unity engine, not Unity's own code: application, input, time, saved settings,
// 2D raycasts, sound and sprites, as far as the game's scripts call them. Nothing is drawn or
// heard: the components keep what is set on them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;

		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Loads the scene at the end of this frame; the name is matched ignoring case.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.requestedLevel = name;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Time
	{
		/// <summary>
		/// One frame: 1 / targetFrameRate, or 1/60 while that is not positive.
		/// </summary>
		public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
	}

	public enum KeyCode
	{
		Return,
		Escape,
		Space,
		C,
		Q,
		R,
		X,
		Y,
		Z,
		KeypadEnter,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		F12,
	}

	public static class Input
	{
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> before = new HashSet<KeyCode>();

		internal static void Next(IEnumerable<KeyCode> keys)
		{
			before = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }

		public static bool anyKeyDown { get { return held.Any(k => !before.Contains(k)); } }
	}

	/// <summary>
	/// Integers kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return values.TryGetValue(key, out var value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class LayerMask
	{
		/// <summary>
		/// The layers the game names: Ground is 8, as a first user layer; everything else is Default.
		/// </summary>
		public static int NameToLayer(string name) { return name == "Ground" ? 8 : 0; }

		public static int GetMask(params string[] names) { return names.Sum(n => 1 << NameToLayer(n)); }
	}

	public class Collider2D : Component
	{
	}

	/// <summary>
	/// A box of size centred on its object.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		/// <summary>
		/// The nearest box on the masked layers that the ray meets within distance; an origin inside
		/// or on a box hits it at 0. No hit leaves collider null.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			float length = direction.magnitude;
			var d = new Vector2(direction.x / length, direction.y / length);
			foreach (var box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
			{
				Vector2 centre = box.transform.position;
				float near = 0f, far = distance;
				if (!Slab(origin.x, d.x, centre.x, box.size.x / 2, ref near, ref far) || !Slab(origin.y, d.y, centre.y, box.size.y / 2, ref near, ref far))
					continue;
				if (hit.collider == null || near < hit.distance)
				{
					hit.collider = box;
					hit.distance = near;
				}
			}
			return hit;
		}

		private static bool Slab(float origin, float d, float centre, float half, ref float near, ref float far)
		{
			float min = centre - half, max = centre + half;
			if (d == 0f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / d, t2 = (max - origin) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	/// <summary>
	/// Keeps the parameters set on it.
	/// </summary>
	public class Animator : Component
	{
		private Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }

		internal override Component Copy()
		{
			var copy = (Animator)base.Copy();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	/// <summary>
	/// A named placeholder: the host makes one for each sound.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Plays nothing: it keeps its clip, volume and loop, and whether Play was called.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// A named placeholder: the host makes one for each picture.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component
	{
		private Material _material;

		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>
		/// This renderer's own material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material()); } }

		internal override Component Copy()
		{
			var copy = (SpriteRenderer)base.Copy();
			copy._material = new Material { color = material.color };
			return copy;
		}
	}
}
