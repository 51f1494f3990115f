// Stand-in for the Unity engine, not Unity's own code. Engine is the stand-in's own host-side
// surface, which Unity does not have: the host registers scene builders by name (RegisterScene),
// loads a scene (LoadScene) and runs one frame with the keys held in it (RunFrame). Frame order as
// in Unity: Start for components not started yet, Update, due coroutines, LateUpdate, then the end
// of the frame (destroys, a requested level load). Exceptions thrown by the game's code are
// reported on standard error and kept in Exceptions, as Unity logs them and goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<(Object target, int frame)> delayed = new List<(Object, int)>();
		private static List<MonoBehaviour> awaking;
		internal static string requestedLevel;

		public static int FrameCount { get; private set; }

		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the named scene and calls
		/// Awake on its objects. Returns false, and reports it, when no such scene is registered.
		/// </summary>
		public static bool LoadScene(string name)
		{
			var scene = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			if (scene == null)
			{
				Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not one of the scenes the host builds.");
				return false;
			}
			foreach (var o in objects.Where(o => !o.root.keep))
				Mark(o);
			RemoveDestroyed();
			Application.loadedLevelName = scene;
			awaking = new List<MonoBehaviour>();
			scenes[scene]();
			var built = awaking;
			awaking = null;
			foreach (var behaviour in built.Where(b => b.alive))
				behaviour.Send("Awake");
			RemoveDestroyed();
			return true;
		}

		/// <summary>
		/// Destroys everything, kept objects included, and forgets a requested load: a clean world.
		/// </summary>
		public static void Reset()
		{
			objects.ForEach(Mark);
			RemoveDestroyed();
			delayed.Clear();
			routines.Clear();
			requestedLevel = null;
			Exceptions.Clear();
		}

		public static void RunFrame(params KeyCode[] held)
		{
			Input.Next(held);
			FrameCount++;
			foreach (var b in behaviours.ToList())
			{
				if (!b.started && b.alive)
				{
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (var b in behaviours.ToList())
				if (b.started && b.alive)
					b.Send("Update");
			foreach (var routine in routines.ToList())
				if (!routine.done && routine.wake <= FrameCount)
					Step(routine);
			routines.RemoveAll(r => r.done);
			foreach (var b in behaviours.ToList())
				if (b.started && b.alive)
					b.Send("LateUpdate");
			foreach (var d in delayed.Where(d => d.frame <= FrameCount).ToList())
			{
				delayed.Remove(d);
				Mark(d.target);
			}
			RemoveDestroyed();
			if (requestedLevel != null)
			{
				var level = requestedLevel;
				requestedLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>
		/// Marks an object as a prefab: kept out of the scene, it gets no calls and is
		/// not found, and Instantiate copies it.
		/// </summary>
		public static GameObject Prefab(GameObject original)
		{
			original.prefab = true;
			return original;
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(o => o.alive);
		}

		internal static void Register(GameObject o)
		{
			objects.Add(o);
		}

		internal static void AddBehaviour(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			if (awaking != null)
				awaking.Add(behaviour);
			else if (behaviour.alive)
				behaviour.Send("Awake");
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static int Frames(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3);
			return Math.Max(1, frames);
		}

		internal static void Destroy(Object target, float t)
		{
			if (t > 0f)
				delayed.Add((target, FrameCount + Frames(t)));
			else
				Mark(target);
		}

		private static void Mark(Object target)
		{
			target.destroyed = true;
			if (target is GameObject o)
			{
				o.components.ForEach(c => c.destroyed = true);
				o.transform.children.ForEach(c => Mark(c.gameObject));
			}
		}

		/// <summary>
		/// Removes what is marked destroyed, calling OnDestroy; an OnDestroy may destroy more.
		/// </summary>
		private static void RemoveDestroyed()
		{
			while (true)
			{
				var gone = behaviours.Where(b => b.destroyed && !b.gameObject.isPrefab).ToList();
				var goneObjects = objects.Where(o => o.destroyed).ToList();
				if (goneObjects.Count == 0 && !behaviours.Any(b => b.destroyed))
					break;
				behaviours.RemoveAll(b => b.destroyed);
				objects.RemoveAll(o => o.destroyed);
				foreach (var o in objects)
					o.components.RemoveAll(c => c.destroyed);
				foreach (var o in goneObjects)
					o.transform.parent = null;
				gone.ForEach(b => b.Send("OnDestroy"));
			}
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var awakingBefore = awaking;
			awaking = new List<MonoBehaviour>();
			var copy = Clone(original, null, position - original.transform.position);
			var clones = awaking;
			awaking = awakingBefore;
			copy.name = original.name + "(Clone)";
			copy.transform.rotation = rotation;
			if (awakingBefore != null)
				awakingBefore.AddRange(clones);
			else
				clones.Where(c => c.alive).ToList().ForEach(c => c.Send("Awake"));
			return copy;
		}

		private static GameObject Clone(GameObject original, Transform parent, Vector3 offset)
		{
			var copy = new GameObject(original.name);
			copy.layer = original.layer;
			copy.transform.position = original.transform.position + offset;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.parent = parent;
			foreach (var component in original.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				copy.Attach(component.Copy());
			}
			foreach (var child in original.transform.children.ToList())
				Clone(child.gameObject, copy.transform, offset);
			return copy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Coroutine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
			return routine;
		}

		/// <summary>
		/// Runs a coroutine up to its next yield and sets when it resumes. One that waits for another
		/// resumes when that one ends, but never in the frame it yielded.
		/// </summary>
		private static void Step(Coroutine routine)
		{
			bool more = false;
			if (routine.owner.alive)
			{
				try
				{
					more = routine.body.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			if (!more)
			{
				routine.done = true;
				foreach (var waiter in routine.waiters)
				{
					if (waiter.yieldFrame < FrameCount)
						Step(waiter);
					else
						waiter.wake = FrameCount + 1;
				}
				return;
			}
			var current = routine.body.Current;
			routine.yieldFrame = FrameCount;
			if (current is WaitForSeconds wait)
				routine.wake = FrameCount + Frames(wait.seconds);
			else if (current is Coroutine inner && !inner.done)
			{
				routine.wake = int.MaxValue;
				inner.waiters.Add(routine);
			}
			else
				routine.wake = FrameCount + 1;
		}
	}
}
