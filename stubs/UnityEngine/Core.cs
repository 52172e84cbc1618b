// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
// The object model: Object (fake null), Component, Behaviour, MonoBehaviour (coroutines), GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor }

	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return id; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (o) Engine.QueueDestroy(o, Time.time + t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal virtual void OnAdded() { }

		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.GetComponentInChildren(t); }
		public Component[] GetComponentsInChildren(Type t) { return gameObject.GetComponentsInChildren(t); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public void SendMessage(string m) { gameObject.SendMessage(m); }
		public void SendMessage(string m, object v) { gameObject.SendMessage(m, v); }
		public void SendMessage(string m, object v, SendMessageOptions o) { gameObject.SendMessage(m, v, o); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.active) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool awoken, started;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string method;
		internal bool done;
		internal object waitFor;
		internal float until;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// On an inactive object the routine is marked done without running a single step and
		/// nothing is logged, where Unity logs an error that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		/// <summary>
		/// If no method of that name is found, Method gives null and the next line throws, whereas
		/// Unity logs an error that the coroutine couldn't be started and carries on.
		/// </summary>
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Engine.Method(GetType(), method);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), method);
		}
		public void StopCoroutine(string method)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.method == method) c.done = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keep;
		bool isActive = true;
		/// <summary>
		/// A plain field that accepts any string, unlike Unity, where assigning a tag not defined
		/// in the tag manager throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			asset = Engine.makingAsset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset) Engine.objects.Add(this);
			foreach (Type type in types) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset; } }
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				if (!inScene) return;
				foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				{
					if (!value) { if (b.isEnabled && b.awoken) Engine.Call(b, "OnDisable"); }
					else if (!b.awoken) Engine.Awake(b);
					else if (b.isEnabled) Engine.Call(b, "OnEnable");
				}
				if (!value) Engine.StopCoroutinesOf(this);
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
		}
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (FieldInfo f in req.GetType().GetFields().Where(f => f.FieldType == typeof(Type)))
				{
					Type needed = (Type)f.GetValue(req);
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.FillSerialized(c, 0);
			components.Add(c);
			c.OnAdded();
			if (c is Behaviour b && isActive && inScene) Engine.Awake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t)
		{
			List<Component> found = new List<Component>();
			Collect(t, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree())); }
		void Collect(Type t, List<Component> found)
		{
			if (!isActive) return;
			found.AddRange(components.Where(c => !c.destroyed && t.IsInstanceOfType(c)));
			foreach (Transform child in transform.children) child.gameObject.Collect(t, found);
		}

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { SendMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v, SendMessageOptions options)
		{
			bool received = false;
			if (isActive)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && Engine.Method(b.GetType(), m) != null) { Engine.Call(b, m, v); received = true; }
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		/// <summary>
		/// A tag that no object carries, defined or not, gives null in this stub, unlike Unity,
		/// which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string t)
		{
			return Engine.objects.FirstOrDefault(g => g.inScene && g.isActive && g.tag == t);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}
}
