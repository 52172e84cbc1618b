// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
// Engine is the host's side: levels, the frame loop, destroys, Instantiate's copy, coroutines; with Time and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Plain writable fields that only Engine.Step advances, so realtimeSinceStartup counts
		/// simulated frame time rather than wall-clock time; in Unity time, deltaTime and
		/// realtimeSinceStartup are read-only.
		/// </summary>
		public static float time, deltaTime, timeScale = 1f, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f;
		internal static int frameCount;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string absoluteURL = "", dataPath = "";
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = Engine.levels[index].Key; }
		public static float GetStreamProgressForLevel(string name)
		{
			if (!Engine.levels.Any(l => l.Key == name)) return 0f;
			return Engine.streamProgress.TryGetValue(name, out float p) ? p : 1f;
		}
		public static bool CanStreamedLevelBeLoaded(string name) { return GetStreamProgressForLevel(name) >= 1f; }
		/// <summary>
		/// Nothing exits here: it only sets a flag that stops Engine.Run before its next Step,
		/// whereas Unity's player quits.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Prints the call to the console instead of invoking a JavaScript function in the hosting
		/// web page as Unity's web player does.
		/// </summary>
		public static void ExternalCall(string function, params object[] args)
		{
			Console.WriteLine("PAGE: " + function + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		public static readonly Dictionary<string, float> streamProgress = new Dictionary<string, float>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Behaviour> toAwake;
		static GameObject hovered;
		static float fixedTime;
		internal static bool makingAsset;
		internal static string pendingLevel;
		public static bool quit;

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); coroutines.Clear(); levels.Clear(); streamProgress.Clear(); destroys.Clear();
			toAwake = null; hovered = null; pendingLevel = null; quit = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = fixedTime = 0f;
			Time.timeScale = 1f; Time.frameCount = 0;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Input.Reset(); PlayerPrefs.DeleteAll();
		}
		public static void RegisterLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

		// Runs the host's code that makes objects, then wakes them, as a level's objects wake once all are loaded.
		public static void Build(Action build)
		{
			bool outer = toAwake == null;
			if (outer) toAwake = new List<Behaviour>();
			build();
			if (!outer) return;
			List<Behaviour> list = toAwake;
			toAwake = null;
			foreach (Behaviour b in list) if (!b.destroyed && b.gameObject.active) Awake(b);
		}
		public static GameObject Prefab(string name, Transform parent = null)
		{
			makingAsset = true;
			GameObject g = new GameObject(name);
			makingAsset = false;
			if (parent != null) g.transform.parent = parent;
			return g;
		}

		public static void LoadLevel(string name)
		{
			int index = levels.FindIndex(l => l.Key == name);
			foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.transform.root.gameObject.keep).ToList()) DestroyNow(g);
			Console.WriteLine("LEVEL: " + name);
			Build(levels[index].Value);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnLevelWasLoaded", index);
		}

		public static void Run(float seconds, float frameSeconds = 1f / 60f)
		{
			for (float t = 0f; t < seconds - frameSeconds * 0.5f && !quit; t += frameSeconds) Step(frameSeconds);
		}

		public static void Step(float frameSeconds = 1f / 60f)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += frameSeconds;
			Time.deltaTime = frameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts();
			float frameDelta = Time.deltaTime;
			while (Time.timeScale > 0f && fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.FixedStep();
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			Time.deltaTime = frameDelta;
			Each("Update");
			WWW.WaitAll(); // loopback answers arrive within the frame: runs repeat whatever the machine's speed
			Resume(c => !(c.waitFor is WaitForFixedUpdate) && !(c.waitFor is WaitForEndOfFrame) && Ready(c));
			Animation.Tick(Time.deltaTime);
			Each("LateUpdate");
			DueDestroys();
			Starts();
			Camera.current = Camera.main;
			// Enabled, started behaviours on every enabled renderer get OnWillRenderObject once
			// per frame, whether or not any camera sees the object; Unity calls it for each camera
			// that renders the visible object.
			foreach (Renderer r in Live<Renderer>())
				if (r.enabled) foreach (MonoBehaviour b in r.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.isEnabled && b.started) Call(b, "OnWillRenderObject");
			Pick();
			GUI.BeginFrame();
			// OnGUI runs once per frame here; Unity calls it at least twice per frame, for layout
			// and repaint events, and again for each input event.
			Each("OnGUI");
			GUI.EndFrame();
			Resume(c => c.waitFor is WaitForEndOfFrame);
			DueDestroys();
			Input.EndFrame();
			if (pendingLevel != null) { string name = pendingLevel; pendingLevel = null; LoadLevel(name); }
		}

		/// <summary>
		/// Only OnMouseOver, OnMouseExit and OnMouseDown are sent, to the object under the main
		/// camera's ray; Unity also sends OnMouseEnter, OnMouseUp, OnMouseUpAsButton and
		/// OnMouseDrag.
		/// </summary>
		static void Pick()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			RaycastHit hit;
			if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) over = hit.collider.gameObject;
			if (hovered && hovered != over) hovered.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
			hovered = over;
			if (!over) return;
			over.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
			if (Input.GetMouseButtonDown(0)) over.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		}

		// Start comes before a behaviour's first FixedUpdate, Update, LateUpdate, render or OnGUI call.
		static void Starts()
		{
			foreach (Behaviour b in Live<Behaviour>())
				if (!b.started && b.isEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
		}

		static void DueDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToList())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		static void Each(string message)
		{
			Starts();
			foreach (Behaviour b in Live<Behaviour>()) if (b.isEnabled && !b.destroyed && b.gameObject.active) Call(b, message);
		}

		public static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.active && g.inScene).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
		}
		public static IEnumerable<GameObject> Objects() { return objects.Where(g => g.inScene).ToList(); }

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		// Calls a message method of a behaviour: with the value if it takes one; an IEnumerator one runs as a coroutine.
		internal static void Call(Behaviour b, string name, object value = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return; }
			if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine, null);
		}

		internal static void Awake(Behaviour b)
		{
			if (toAwake != null) { toAwake.Add(b); return; }
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.isEnabled && !b.destroyed) Call(b, "OnEnable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			if (c.done) return;
			try { if (!c.owner || !c.owner.gameObject.active || !c.routine.MoveNext()) { c.done = true; return; } }
			catch (Exception e) { Debug.LogError(e.ToString()); c.done = true; return; }
			c.waitFor = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.waitFor is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Time.frameCount) return false;
			if (c.waitFor is WaitForSeconds) return Time.time >= c.until;
			if (c.waitFor is Coroutine other) return other.done;
			if (c.waitFor is WWW www) return www.isDone;
			return true;
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner && c.owner.gameObject.active && !c.done && ready(c)) Advance(c);
				else if (!c.owner || !c.owner.gameObject.active) c.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}
		internal static void StopCoroutinesOf(GameObject g) { foreach (Coroutine c in coroutines) if (c.owner && c.owner.gameObject == g) c.done = true; }

		internal static void QueueDestroy(Object o, float when) { destroys.Add(new KeyValuePair<Object, float>(o, when)); }

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			List<Component> parts = g ? g.Tree().SelectMany(x => x.components).ToList() : new List<Component> { (Component)o };
			foreach (Behaviour b in parts.OfType<Behaviour>()) if (b.awoken && b.isEnabled && b.gameObject.active) Call(b, "OnDisable");
			foreach (Behaviour b in parts.OfType<Behaviour>()) if (b.awoken) Call(b, "OnDestroy");
			foreach (Component c in parts)
			{
				c.destroyed = true;
				if (c is Transform t)
				{
					if (t.parent != null) t.parent.children.Remove(t);
					c.gameObject.destroyed = true;
					objects.Remove(c.gameObject);
					StopCoroutinesOf(c.gameObject);
				}
				else c.gameObject.components.Remove(c);
			}
		}

		// Instantiate: clones the GameObject hierarchy, copies serialized fields, remaps references inside it.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool outer = toAwake == null;
			if (outer) toAwake = new List<Behaviour>();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, 0);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			List<Behaviour> list = toAwake;
			if (outer)
			{
				toAwake = null;
				foreach (Behaviour b in list) if (!b.destroyed && b.gameObject.active) Awake(b);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
			if (to is Behaviour b && b.gameObject.active) Awake(b);
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || type.IsValueType || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map, depth), i);
				return copy;
			}
			if (v is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, type.GetGenericArguments()[0], map, depth));
				return copy;
			}
			if (depth > 7) return null;
			object made = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, made, map, depth + 1);
			return made;
		}

		static bool Copyable(Type t)
		{
			if (t.IsArray) return Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			// Any value type passes, as do arrays of arrays and lists of lists, whereas Unity's
			// serializer skips structs of your own that aren't marked [Serializable] and nested
			// collections.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Serializable(t);
		}
		static bool Serializable(Type t) { return t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t); }

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Copyable(f.FieldType)) yield return f;
		}

		// AddComponent fills null [Serializable] class fields and null arrays, as the inspector would.
		internal static void FillSerialized(object o, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (!typeof(Object).IsAssignableFrom(t) && t != typeof(string) && Serializable(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object made = Activator.CreateInstance(t);
					FillSerialized(made, depth + 1);
					f.SetValue(o, made);
				}
			}
		}
	}
}
