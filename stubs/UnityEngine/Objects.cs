// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and the inspector attributes), written from what the game's scripts call. The frame
// loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	/// <summary>
	/// The type passed in is not kept by this stub's attribute, unlike Unity's, which stores it in
	/// public fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;
		public virtual string name { get => _name; set => _name = value; }
		/// <summary>
		/// This stub uses the runtime hash code, which two live objects can share; Unity's instance
		/// IDs are unique.
		/// </summary>
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			// Two distinct destroyed objects compare equal in this stub; Unity compares them by
			// instance ID, so they stay unequal.
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object o) => o is Object u ? this == u : o is null && this == null;
		public override int GetHashCode() => GetInstanceID();
		/// <summary>
		/// Unity's ToString adds the type in parentheses after the name; this stub gives the name
		/// alone.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (obj) Engine.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child here marks its root to be kept; Unity only accepts root objects and warns
			// for others.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.ActiveComponents().Where(type.IsInstanceOfType).Cast<Object>().ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isPrefab, keepOnLoad;
		[NonSerialized] bool _active = true;
		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when a tag that is not
		/// defined is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.Register(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => _active;
		public bool activeInHierarchy => !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Engine.ActivationChanged(this, was);
		}

		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = Engine.Attach(this, type);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		/// <summary>The first T on this object or an active child, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			var own = GetComponents<T>();
			if (own.Length > 0) return own[0];
			foreach (var c in transform.children)
				if (c.gameObject.GetComponentInChildren<T>() is T found && found != null) return found;
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed)
					received |= Engine.Call(mb, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"No script on {name} takes the message {methodName}.");
		}

		public static GameObject Find(string name) => Engine.Find(name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		public GameObject gameObject { get => _gameObject; internal set => _gameObject = value; }
		public Transform transform => _gameObject?.transform;
		public override string name { get => _gameObject?.name; set { if (_gameObject != null) _gameObject.name = value; } }
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
			return default;
		}
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError($"{GetType().Name} has no coroutine named {methodName}."); return null; }
			var e = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			var c = Engine.StartCoroutine(this, e);
			if (c != null) c.Name = methodName;
			return c;
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Root == routine);
		// Stops only what StartCoroutine started by this name.
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.Name == methodName);

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

		public static void print(object message) => Debug.Log(message);

	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (p != null && p.gameObject.isPrefab) Engine.MakePrefab(gameObject);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, was);
		}
		public Transform root => _parent == null ? this : _parent.root;
		public Transform GetChild(int index) => children[index];
		public void DetachChildren() { foreach (var c in children.ToList()) c.SetParent(null, true); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t._parent) if (t == p) return true; return false; }

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		/// <summary>
		/// A value pointing straight up or down gives a zero cross product and so identity in this
		/// stub; Unity turns the right axis onto the value.
		/// </summary>
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.LookRotation(Vector3.Cross(value, Vector3.up)); }
		/// <summary>
		/// A value along the x axis gives a zero cross product and so identity in this stub; Unity
		/// turns the up axis onto the value.
		/// </summary>
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.LookRotation(Vector3.Cross(Vector3.right, value), value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}
}
