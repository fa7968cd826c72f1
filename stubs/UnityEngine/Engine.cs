// Stand-in for the Unity player's runtime: the scene's objects, the frame loop of fixed 1/60 s
// frames (DESIGN.md gives the order), lifecycle messages, coroutines, Invoke, Destroy, Instantiate
// with clone remapping and scene loading. The host (player/) registers the scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Frames here always stand for a fixed 1/60 s; in Unity a frame's length varies from one
		/// frame to the next.
		/// </summary>
		public const float FrameSeconds = 1f / 60f;
		/// <summary>The build's scenes in build-index order, each with the code that builds it.</summary>
		public static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
		public static bool QuitRequested { get; internal set; }
		/// <summary>What the host's input does in the next frame, after Start and before Update
		/// (where NGUI delivers its clicks).</summary>
		public static Action PendingInput;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object Obj, double Time)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool loading;
		static object pendingLevel;
		internal static int loadedLevel = -1;

		class InvokeEntry { public MonoBehaviour Owner; public string Name; public double Due; }

		/// <summary>Clears the whole runtime, as a fresh start of the player (tests use it).</summary>
		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = null; PendingInput = null; loadedLevel = -1; loading = false; QuitRequested = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Random.Reseed(); Physics.Reset(); GUI.Reset();
		}

		// ---- the scene -----------------------------------------------------------------

		internal static void Register(GameObject go) { if (!go.isPrefab) objects.Add(go); }
		public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToList();
		internal static IEnumerable<Component> ActiveComponents() =>
			SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).ToList());

		/// <summary>Turns a built object into a prefab: a template kept out of the scene.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (var go in Tree(root)) { go.isPrefab = true; objects.Remove(go); }
			return root;
		}

		static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (var c in root.transform.children.ToList())
				foreach (var g in Tree(c.gameObject)) yield return g;
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (var go in SceneObjects())
			{
				if (go.name != parts[^1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.gameObject.name == parts[i];
				}
				if (ok) return go;
			}
			return null;
		}

		// ---- scenes --------------------------------------------------------------------

		internal static void RequestLoad(object level) => pendingLevel = level;

		/// <summary>Destroys the scene (but what DontDestroyOnLoad keeps) and builds the asked one.</summary>
		public static void LoadNow(object level)
		{
			int index = level is int i ? i : Scenes.FindIndex(s => string.Equals(s.Name, (string)level, StringComparison.OrdinalIgnoreCase));
			if (index < 0 || index >= Scenes.Count) { Debug.LogError($"No scene {level} is registered."); return; }
			foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
			coroutines.RemoveAll(c => c.Owner.destroyed);
			invokes.RemoveAll(e => e.Owner.destroyed);
			destroys.RemoveAll(d => d.Obj.destroyed);
			loadedLevel = index;
			Host.Print($"Scene {Scenes[index].Name} loaded");
			Build(Scenes[index].Build);
		}

		/// <summary>Runs a builder with lifecycle messages held back, then sends Awake and OnEnable
		/// to every active object, as a scene load does once all its objects exist.</summary>
		public static void Build(Action build)
		{
			bool was = loading;
			loading = true;
			try { build(); }
			finally { loading = was; }
			if (!was) foreach (var go in SceneObjects()) if (go.activeInHierarchy) Activate(go, false);
		}

		// ---- lifecycle -----------------------------------------------------------------

		internal static Component Attach(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && !loading && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb._enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		/// <summary>Awake and OnEnable for the components of go (and, with children, its active subtree).</summary>
		static void Activate(GameObject go, bool children)
		{
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
			if (children)
				foreach (var t in go.transform.children.ToList())
					if (t.gameObject.activeSelf) Activate(t.gameObject, true);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var t in go.transform.children.ToList())
				if (t.gameObject.activeSelf) Deactivate(t.gameObject);
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
				{
					if (mb._enabled) Call(mb, "OnDisable");
					coroutines.RemoveAll(co => co.Owner == mb);
				}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (go.isPrefab || loading || wasActive == go.activeInHierarchy) return;
			if (go.activeInHierarchy) Activate(go, true); else Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			Call(mb, mb._enabled ? "OnEnable" : "OnDisable");
		}

		// ---- calling scripts by name ---------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[(type, name, args)] = found;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; a method that returns
		/// IEnumerator starts as a coroutine. False when there is no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			var m = (withArg && arg != null ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		static IEnumerable<MonoBehaviour> Running() =>
			SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
				.Where(mb => mb._enabled && !mb.destroyed);

		static void Broadcast(string message)
		{
			foreach (var mb in Running().ToList())
				if (!mb.destroyed && mb._enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
		}

		/// <summary>Sends a message with one argument to every running script (OnApplicationPause).</summary>
		public static void BroadcastAll(string message, object arg)
		{
			foreach (var mb in Running().ToList()) Call(mb, message, arg, true);
		}

		// ---- the frame -----------------------------------------------------------------

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			RunStarts();
			var input = PendingInput;
			PendingInput = null;
			input?.Invoke();
			Broadcast("Update");
			StepCoroutines(false);
			StepInvokes();
			Animation.StepAll();
			RunStarts();
			// Physics steps here exactly once a frame, after Update, the coroutines, the Invokes
			// and animation; in Unity the physics step and FixedUpdate come before Update and can
			// run zero or several times in one frame.
			Physics.Step();
			Broadcast("LateUpdate");
			Camera.StepVisibility();
			// OnGUI runs once a frame in this stub; Unity calls it several times a frame, at least
			// once for layout and once for repaint.
			Broadcast("OnGUI");
			Camera.RenderFrame();
			StepCoroutines(true);
			// Objects handed to Destroy go here, after rendering and the end-of-frame coroutines;
			// Unity removes them after the Update loop but before rendering.
			StepDestroys();
			PlayerPrefs.SaveIfChanged();
			Input.EndFrame();
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadNow(l); }
		}

		/// <summary>Start for each running script that has not had it, before its first Update or
		/// physics step (including those that the Starts themselves create).</summary>
		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var mb in Running().Where(m => !m.started).ToList())
				{
					if (mb.started || !mb.awoken) continue;
					mb.started = any = true;
					Call(mb, "Start");
				}
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameSeconds); i < n && !QuitRequested; i++) Step();
		}

		// ---- coroutines ----------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError($"{owner.name} is not active, so its coroutine does not start.");
				return null;
			}
			var c = new Coroutine { Owner = owner, Root = routine };
			c.Stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.Owner == owner && which(c)).ToList()) { c.Done = true; coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			while (!c.Done)
			{
				var top = c.Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; c.Stack.Clear(); }
				if (!more)
				{
					if (c.Stack.Count > 0) c.Stack.Pop();
					if (c.Stack.Count == 0) { c.Done = true; coroutines.Remove(c); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
				c.Wait = y;
				c.Frame = Time.frameCount;
				if (y is WaitForSeconds w) c.Until = Time.timeAsDouble + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.Wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.Frame >= Time.frameCount) return false;
			switch (c.Wait)
			{
				case WaitForSeconds _: return Time.timeAsDouble >= c.Until - 1e-6;
				case WWW www: return www.isDone;
				// Any other yielded value resumes the coroutine on the next frame, including a
				// Coroutine returned by StartCoroutine; Unity instead waits for a yielded
				// Coroutine to finish.
				default: return true;
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.Done || c.Owner.destroyed || !c.Owner.gameObject.activeInHierarchy) continue;
				if (Ready(c, endOfFrame)) Advance(c);
			}
		}

		// ---- Invoke --------------------------------------------------------------------

		internal static void Invoke(MonoBehaviour owner, string name, float time) =>
			invokes.Add(new InvokeEntry { Owner = owner, Name = name, Due = Time.timeAsDouble + time });

		static void StepInvokes()
		{
			foreach (var e in invokes.OrderBy(e => e.Due).ToList())
			{
				if (e.Due > Time.timeAsDouble + 1e-6) continue;
				invokes.Remove(e);
				if (!e.Owner.destroyed) Call(e.Owner, e.Name);
			}
		}

		// ---- Destroy -------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, double time) => destroys.Add((obj, time));

		static void StepDestroys()
		{
			foreach (var d in destroys.Where(d => d.Time <= Time.timeAsDouble + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.Obj) DestroyNow(d.Obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			switch (obj)
			{
				case GameObject go:
					// Every OnDisable runs while all the components are still there; then they go.
					var tree = Tree(go).Reverse().ToList();
					foreach (var g in tree.Where(g => g.activeInHierarchy).ToList())
						foreach (var c in g.components.ToList()) Disable(c);
					foreach (var g in tree)
					{
						foreach (var c in g.components.ToList()) DestroyComponent(c);
						g.destroyed = true;
						objects.Remove(g);
					}
					go.transform._parent?.children.Remove(go.transform);
					go.transform._parent = null;
					break;
				case Transform _: Debug.LogError("A transform goes only with its object."); break;
				case Component comp:
					if (comp.gameObject.activeInHierarchy) Disable(comp);
					DestroyComponent(comp);
					comp.gameObject.components.Remove(comp);
					break;
				default: obj.destroyed = true; break;
			}
		}

		static void Disable(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken && mb._enabled) Call(mb, "OnDisable");
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			coroutines.RemoveAll(co => co.Owner == c);
			invokes.RemoveAll(e => e.Owner == c);
			c.destroyed = true;
		}

		// ---- Instantiate ---------------------------------------------------------------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("Nothing to copy: the original is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			if (!loading && root.activeInHierarchy) Activate(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			map[source] = go;
			if (!source.activeSelf) go.SetActive(false);
			if (parent != null) go.transform.SetParent(parent, false);
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed).ToList())
				map[c] = Attach(go, c.GetType());
			foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool stub = t.Assembly == typeof(Engine).Assembly || t.Assembly.GetName().Name == "Plugins";
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList list when v.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in list) copy.Add(CopyValue(item, map));
					return copy;
			}
			Type type = v.GetType();
			// An object of a class without [Serializable] is returned as is, so the original and
			// the copy share it; Unity does not serialize such a field, so its copy keeps whatever
			// the copy's own field initializer made.
			if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute))) return v;
			object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(clone, CopyValue(f.GetValue(v), map));
			return clone;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Root;
		internal string Name;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal object Wait;
		internal double Until;
		internal int Frame;
		internal bool Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
