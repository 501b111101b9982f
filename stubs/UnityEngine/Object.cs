// Engine stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour.
// The world behind them (messages, batches, frames) is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Unlike Unity's Object, this stub's == and bool conversion also treat an object as null
		/// once its internal destroyed flag is set.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed;
			bool bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		/// <summary>
		/// The delay t is ignored, so the object is queued for destruction at once, while Unity
		/// waits t seconds before destroying it.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj); }

		public static T Instantiate<T>(T original) where T : Object
		{
			Transform t = original is GameObject g ? g.transform : (original as Component)?.transform;
			return (T)Engine.Instantiate(original, t != null ? t.position : Vector3.zero, t != null ? t.rotation : Quaternion.identity);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal Transform _transform;
		internal readonly List<Component> comps = new List<Component>(2);
		internal bool _active = true;
		internal bool isPrefabRoot;
		internal bool madeByFill;
		internal string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			_name = name;
			Engine.RegisterGameObject(this);
			_transform = (Transform)Engine.CreateComponent(this, typeof(Transform));
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				Transform t = _transform;
				while (true)
				{
					if (!t._go._active) return false;
					if (t._parent == null) return !t._go.isPrefabRoot;
					t = t._parent;
				}
			}
		}
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public int layer { get; set; }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Engine.RefreshTree(_transform);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			// When no attached component matches, this stub may add one through
			// Engine.ConcreteFor, while Unity's GetComponent never adds a component and returns
			// null.
			Type add = Engine.ConcreteFor(type, this);
			return add == null ? null : AddComponent(add);
		}
		public Component GetComponent(string type)
		{
			Type t = Engine.TypeByName(type);
			return t == null ? null : GetComponent(t);
		}
		internal Component Comp(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = Engine.FindInChildren(_transform, typeof(T), includeInactive);
			// If nothing is found below, this falls back to GetComponent, which in this stub may
			// add a component, while Unity returns null.
			if (c == null) return GetComponent<T>();
			return (T)(object)c;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Engine.CollectInChildren(_transform, typeof(T), includeInactive, r);
			return r.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched as well, while Unity's GetComponentInParent by default
			// skips components on inactive GameObjects.
			for (Transform t = _transform; t != null; t = t._parent)
			{
				Component c = t._go.Comp(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name) { return Engine.FindGameObject(name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindWithTag(tag); }
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] r = Engine.FindWithTag(tag);
			return r.Length > 0 ? r[0] : null;
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		internal bool pendingBatch;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go._transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public Component GetComponent(string type) { return _go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { _go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) Engine.Refresh(mb);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, notified, started;
		internal TypeInfo info;
		internal List<Coroutine> routines;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			if (routines == null || routine == null) return;
			foreach (Coroutine c in routines) if (c.e == routine) c.done = true;
		}
		public void StopCoroutine(string methodName)
		{
			if (routines == null) return;
			foreach (Coroutine c in routines) if (c.method == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			if (routines == null) return;
			foreach (Coroutine c in routines) c.done = true;
			routines.Clear();
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal string method;
		internal bool done;
		internal double resumeAt;
		internal int lastFrame;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
}
