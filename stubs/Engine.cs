// Stand-in for the Unity engine's object model and frame loop (namespace UnityEngine). It is not
// Unity and draws nothing: it keeps the objects, components and callbacks that the game's scripts
// run in, in Unity's order. The host builds a scene and calls Engine.RunFrame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// Unity's null rules: a destroyed object equals null and tests false.
		static bool gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return gone(a) ? gone(b) : !gone(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !gone(o); }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// The scripts instantiate only GameObjects: the copy is a new root holding the whole hierarchy.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject copy = (original as GameObject).copy(null);
			if (Engine.playing && copy.activeInHierarchy) Engine.wake(copy);
			return (T)(Object)copy;
		}

		// Destroyed after this frame's LateUpdate.
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
			foreach (Type type in types)
				if (type != typeof(RectTransform)) AddComponent(type);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && Engine.playing) Engine.wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = attach((Component)Activator.CreateInstance(type));
			if (Engine.playing && activeInHierarchy && c is Behaviour b) Engine.wake(b);
			return c;
		}
		Component attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b) Engine.behaviours.Add(b);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// By name among active objects, or by a path such as "/Root/Child" ("/" first: from a root).
		public static GameObject Find(string path)
		{
			string[] names = path.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.name != names[0] || (path[0] == '/' && g.transform.parent != null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < names.Length && t != null; i++)
					t = t.children.FirstOrDefault(c => c.name == names[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal GameObject copy(Transform parent)
		{
			GameObject g = new GameObject(name) { active = active, tag = tag };
			g.components.Clear();
			foreach (Component c in components) g.attach(c.copy());
			g.transform = (Transform)g.components[0];
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (Transform child in transform.children) child.gameObject.copy(g.transform);
			return g;
		}

		internal void destroyNow()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.destroyNow();
			transform.SetParent(null, false);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		// Instantiate's copy of this component with all its field values.
		internal virtual Component copy() { return (Component)MemberwiseClone(); }
		public override string ToString() { return GetType().Name; }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return on; }
			set
			{
				bool was = on;
				on = value;
				if (!was && value && awoken && gameObject.activeInHierarchy) Engine.call(this, "OnEnable");
			}
		}

		internal override Component copy()
		{
			Behaviour b = (Behaviour)base.copy();
			b.awoken = b.started = false;
			return b;
		}
		public override string ToString() { return GetType().Name + (on ? "" : " (disabled)"); }
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine up to its first yield now, and on from there in the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (c.step()) Engine.coroutines.Add(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waiting;
		float resumeAt;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		// On to the next yield; false once the routine has ended or its object is gone or inactive.
		internal bool step()
		{
			if (owner == null || !owner.gameObject.activeInHierarchy || !routine.MoveNext()) return false;
			waiting = routine.Current;
			frame = Time.frameCount;
			if (waiting is WaitForSeconds w) resumeAt = Time.time + w.seconds;
			return true;
		}

		internal bool due(bool endOfFrame)
		{
			if (waiting is WaitForEndOfFrame) return endOfFrame;
			return !endOfFrame && frame < Time.frameCount && (!(waiting is WaitForSeconds) || Time.time >= resumeAt);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
		internal static bool playing;
		// Set by Application.Quit: the host stops running frames.
		public static bool quit;

		internal static GameObject[] roots() { return objects.Where(g => g.transform.parent == null).ToArray(); }

		// An empty scene: what was there is destroyed, and time starts again.
		public static void Reset()
		{
			foreach (GameObject g in roots()) g.destroyNow();
			behaviours.Clear();
			coroutines.Clear();
			doomed.Clear();
			playing = quit = false;
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
		}

		// One frame of the given length: on the first, the scene's Awake and OnEnable; then Start,
		// Update, coroutines, animations, LateUpdate, the Destroys, the end-of-frame coroutines.
		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			if (!playing)
			{
				playing = true;
				foreach (GameObject g in roots())
					if (g.activeSelf) wake(g);
			}
			each(b => !b.started, b => { b.started = true; call(b, "Start"); });
			each(b => b.started, b => call(b, "Update"));
			resume(false);
			each(b => b is Animation, b => ((Animation)b).advance(deltaTime));
			each(b => b.started, b => call(b, "LateUpdate"));
			foreach (GameObject g in doomed.ToArray()) if (!g.destroyed) g.destroyNow();
			doomed.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			resume(true);
		}

		static void each(Func<Behaviour, bool> when, Action<Behaviour> act)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && when(b)) act(b);
		}

		static void resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.due(endOfFrame) && !c.step()) coroutines.Remove(c);
		}

		// An object that becomes active: Awake once for each behaviour, OnEnable on each activation.
		internal static void wake(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour b) wake(b);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) wake(child.gameObject);
		}

		internal static void wake(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) call(b, "OnEnable");
		}

		// A script's message method, public or not; as in Unity, an exception is logged and the frame goes on.
		internal static void call(Behaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!callbacks.TryGetValue(key, out MethodInfo method))
				callbacks[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { method?.Invoke(b, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		// Active or not, as in Unity.
		public GameObject[] GetRootGameObjects() { return Engine.roots(); }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }
	}
}
