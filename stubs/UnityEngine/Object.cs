// Stand-in for the Unity engine, not Unity's own code: the object model (Object, GameObject,
// Component, MonoBehaviour, Transform) written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			// Any object keeps its whole root in this stub; Unity keeps only root objects and
			// warns for others.
			go.root.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub; Unity also clones a Component together
			// with its object, which here throws an invalid cast.
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().SelectMany(o => o.components).OfType<T>().Where(c => !((Object)c).destroyed).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool keep;

		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		internal bool isPrefab { get { return root.prefab; } }

		internal bool alive { get { return !destroyed && !isPrefab; } }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.AddBehaviour(behaviour);
		}

		public T GetComponent<T>() where T : class
		{
			return components.FirstOrDefault(c => !c.destroyed && c is T) as T;
		}

		/// <summary>
		/// A plain name finds any live object; "A/B" finds a live A and follows its children by name.
		/// </summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			foreach (var first in Engine.Live().Where(o => o.name == parts[0]))
			{
				var current = first;
				for (int i = 1; i < parts.Length && current != null; i++)
					current = current.transform.children.Select(t => t.gameObject).FirstOrDefault(o => !o.destroyed && o.name == parts[i]);
				if (current != null)
					return current;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The copy that Instantiate puts on the clone.
		/// </summary>
		internal virtual Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		/// <summary>
		/// Each transform keeps its own world position, so a child does not move with its parent
		/// here, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public void Translate(Vector3 translation)
		{
			// Moves in world space and ignores rotation; Unity's Translate defaults to the
			// object's own space.
			position += translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}
	}

	public class MonoBehaviour : Component
	{
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		internal bool alive { get { return !destroyed && gameObject.alive; } }

		/// <summary>
		/// Calls a message such as Update, private or not; a subclass's own method hides its base's.
		/// </summary>
		internal void Send(string message)
		{
			var type = GetType();
			if (!messages.TryGetValue((type, message), out var method))
			{
				for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Engine.Report(e.InnerException);
			}
		}

		/// <summary>
		/// Instantiate's copy: a fresh object with the serialized fields (public or [SerializeField])
		/// copied, as Unity copies a prefab.
		/// </summary>
		internal override Component Copy()
		{
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
					{
						var value = field.GetValue(this);
						// Lists and object references are copied as they are, so they stay shared
						// with the original, whereas Unity duplicates serialized lists and points
						// references inside the prefab at the clone's own parts.
						field.SetValue(copy, value is Array array ? array.Clone() : value);
					}
				}
			}
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal int wake;
		internal int yieldFrame;
		internal bool done;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}
}
