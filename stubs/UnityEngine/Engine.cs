// Engine stand-in for Unity's player loop: the object registry, messages found by reflection, build batches,
// scene references, Instantiate, deferred Destroy, coroutines, mouse events and the frame. EngineHost is the
// API the host program and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameTime = 1f / 60f;
		public static string DataPath;
		public static bool QuitRequested;
		public static Vector3 MousePosition;
		// Exceptions thrown by game code inside messages and coroutines (they are also logged, as Unity does).
		public static readonly List<Exception> Errors = new List<Exception>();

		static GameObject pointer;
		public static GameObject Pointer
		{
			get { return pointer; }
			set
			{
				pointer = value;
				if (value != null)
				{
					Vector3 s = Camera.main.WorldToScreenPoint(value.transform.position);
					MousePosition = new Vector3(s.x, s.y, 0);
				}
			}
		}

		public static void Reset(string dataPath) { Engine.Reset(dataPath); }
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void LoadScene(string name) { Engine.LoadSceneNow(name); }
		public static void Frame() { Engine.Frame(); }
		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n; i++) Engine.Frame();
		}
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.isPrefabRoot = true;
			return g;
		}
		public static void MouseDown(int button) { Engine.pendingDown.Add(button); }
		public static void MouseUp(int button) { Engine.pendingUp.Add(button); }
		public static void Click(GameObject go)
		{
			Pointer = go;
			MouseDown(0);
			Frame();
			MouseUp(0);
			Frame();
		}
		public static void PressKey(KeyCode key) { Engine.pendingKeys.Add(key); }
		public static void PressKey(string name) { Engine.pendingKeys.Add(Engine.KeyFromName(name)); }
		public static List<GameObject> SceneRoots()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g._transform._parent == null && !g.isPrefabRoot) r.Add(g);
			return r;
		}
		// OnApplicationQuit to every active script, then QuitRequested (what Unity does when the player quits).
		public static void ApplicationQuit()
		{
			Engine.Broadcast(i => i.AppQuit);
			QuitRequested = true;
		}
		public static void ApplicationFocus(bool focus)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && mb.info.AppFocus != null && mb._go.activeInHierarchy)
				{
					try { mb.info.AppFocus(mb, focus); } catch (Exception e) { Engine.Report(e); }
				}
		}
	}

	internal sealed class TypeInfo
	{
		internal Action<object> Awake, OnEnable, OnDisable, Start, Update, LateUpdate;
		internal Action<object> MouseDown, MouseUp, MouseEnter, MouseExit, MouseOver, MouseDrag, AppQuit;
		internal Action<object, bool> AppFocus;
		internal FieldInfo[] fill = new FieldInfo[0];
		internal int[] fillKind = new int[0];
		internal FieldInfo[] copy = new FieldInfo[0];
		internal readonly Dictionary<string, MethodInfo> named = new Dictionary<string, MethodInfo>();
	}

	internal static class Engine
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string sceneName = "", pendingScene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly Dictionary<Type, List<Component>> byType = new Dictionary<Type, List<Component>>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static bool dirty;
		static List<Component> batch;
		static bool building;
		internal static double time, unscaledTime, levelLoadTime;
		internal static int frame;

		internal static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3], mouseHeld = new bool[3];
		internal static readonly List<int> pendingDown = new List<int>(), pendingUp = new List<int>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		internal static Vector3 lastMousePosition;	// the pointer at the end of the last frame (a touch's Moved)
		static GameObject hover, pressed;
		static Camera mainCam;
		static EventSystem eventSystem;

		static readonly Assembly engineAsm = typeof(Engine).Assembly;

		// ---------------------------------------------------------------- registry

		internal static void RegisterGameObject(GameObject g) { objects.Add(g); }

		internal static bool InScene(GameObject g)
		{
			if (g.destroyed) return false;
			Transform t = g._transform;
			while (t._parent != null) t = t._parent;
			return !t._go.isPrefabRoot;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._go = go;
			go.comps.Add(c);
			if (!byType.TryGetValue(type, out List<Component> l)) byType[type] = l = new List<Component>();
			l.Add(c);
			if (c is MonoBehaviour mb)
			{
				mb.info = Info(type);
				behaviours.Add(mb);
			}
			if (building && !(c is Transform))
			{
				c.pendingBatch = true;
				batch.Add(c);
			}
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go._transform;
			Component c = CreateComponent(go, type);
			if (!building)
			{
				Fill(c);
				if (c is MonoBehaviour mb) Refresh(mb);
			}
			return c;
		}

		// The concrete type GetComponent adds when the object lacks one (null: nothing is added).
		internal static Type ConcreteFor(Type type, GameObject go)
		{
			// As in Unity, an object without a renderer has none; a text object has its MeshRenderer.
			if (type == typeof(Renderer)) return go.Comp(typeof(TextMesh)) != null ? typeof(MeshRenderer) : null;
			// Unity's GetComponent only searches and gives null for a missing component; here a
			// type named by this method is made on demand, so asking for a Collider2D adds a
			// BoxCollider2D, and other concrete engine components, or game scripts on child
			// objects, are added as asked.
			if (type == typeof(Collider2D)) return typeof(BoxCollider2D);
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
			if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform)) return null;
			// A root object holds only the game scripts the scene put on it, as in Unity.
			if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != engineAsm && go.transform.parent == null) return null;
			return type;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal static Type TypeByName(string name)
		{
			if (typesByName.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
				foreach (Type x in ts)
					if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
				if (t != null) break;
			}
			typesByName[name] = t;
			return t;
		}

		internal static Component FindInChildren(Transform t, Type type, bool includeInactive)
		{
			if (!includeInactive && !t._go.activeInHierarchy) return null;
			Component c = t._go.Comp(type);
			if (c != null) return c;
			foreach (Transform ch in t._children)
			{
				c = FindInChildren(ch, type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		internal static void CollectInChildren<T>(Transform t, Type type, bool includeInactive, List<T> r)
		{
			if (!includeInactive && !t._go.activeInHierarchy) return;
			foreach (Component c in t._go.comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add((T)(object)c);
			foreach (Transform ch in t._children) CollectInChildren(ch, type, includeInactive, r);
		}

		internal static GameObject MakeChild(Transform parent, string name)
		{
			GameObject g = new GameObject(name);
			g._transform.SetParent(parent, false);
			return g;
		}

		static Transform FindExisting(Transform t, string path)
		{
			foreach (string seg in path.Split('/'))
			{
				if (seg.Length == 0) continue;
				t = t.Child(seg);
				if (t == null) return null;
			}
			return t;
		}

		// GameObject.Find: the object at that path (first step anywhere, roots first), made when absent.
		internal static GameObject FindGameObject(string path)
		{
			bool rootOnly = path.StartsWith("/");
			if (rootOnly) path = path.Substring(1);
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			List<GameObject> cands = new List<GameObject>();
			for (int pass = 0; pass < 4; pass++)
			{
				// The passes take active roots, then active children, then inactive roots, then
				// inactive children, so an active match wins; the inactive passes have no Unity
				// counterpart, since GameObject.Find never returns an inactive object.
				bool wantRoot = pass % 2 == 0, wantActive = pass < 2;
				if (!wantRoot && rootOnly) continue;
				foreach (GameObject g in objects)
				{
					if (g.destroyed || g._name != first || (g._transform._parent == null) != wantRoot) continue;
					if (!InScene(g) || g.activeInHierarchy != wantActive) continue;
					cands.Add(g);
				}
			}
			if (rest == null) return cands.Count > 0 ? cands[0] : new GameObject(first);
			foreach (GameObject g in cands)
			{
				Transform t = FindExisting(g._transform, rest);
				if (t != null) return t._go;
			}
			GameObject b = cands.Count > 0 ? cands[0] : new GameObject(first);
			return b._transform.Find(rest)._go;
		}

		internal static GameObject[] FindWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			// Any string works as a tag: one that no object carries just gives an empty array,
			// where Unity throws for a tag not defined in its tag manager.
			foreach (GameObject g in objects)
				if (!g.destroyed && g._tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}

		internal static Camera MainCamera()
		{
			// Unity's Camera.main is only a camera tagged MainCamera, or null; here a camera named
			// Main Camera or MainCamera, then any camera not made by Fill, then a new tagged
			// camera at z -10 stand in.
			if (mainCam != null && InScene(mainCam._go)) return mainCam;
			mainCam = null;
			Camera named = null, any = null;
			if (byType.TryGetValue(typeof(Camera), out List<Component> l))
				foreach (Component c in l)
				{
					if (c.destroyed || !InScene(c._go)) continue;
					if (c._go._tag == "MainCamera") { mainCam = (Camera)c; return mainCam; }
					if (named == null && (c._go._name == "Main Camera" || c._go._name == "MainCamera")) named = (Camera)c;
					if (any == null && !c._go.madeByFill) any = (Camera)c;
				}
			mainCam = named ?? any;
			if (mainCam == null)
			{
				GameObject g = new GameObject("Main Camera");
				g._tag = "MainCamera";
				g._transform._lp = new Vector3(0, 0, -10);
				mainCam = (Camera)AddComponent(g, typeof(Camera));
			}
			return mainCam;
		}

		internal static EventSystem CurrentEventSystem()
		{
			if (eventSystem != null) return eventSystem;
			if (byType.TryGetValue(typeof(EventSystem), out List<Component> l))
				foreach (Component c in l) if (!c.destroyed && InScene(c._go)) return eventSystem = (EventSystem)c;
			return eventSystem = (EventSystem)AddComponent(new GameObject("EventSystem"), typeof(EventSystem));
		}

		// ---------------------------------------------------------------- reflection cache

		static readonly Dictionary<Type, TypeInfo> infos = new Dictionary<Type, TypeInfo>();
		static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static TypeInfo Info(Type t)
		{
			if (infos.TryGetValue(t, out TypeInfo ti)) return ti;
			ti = new TypeInfo();
			bool game = t.Assembly != engineAsm;
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && game)
			{
				// Only the messages named here are looked up; the frame has no FixedUpdate or
				// OnGUI pass, and destroying sends only OnDisable, where Unity also calls
				// FixedUpdate, OnGUI and OnDestroy.
				ti.Awake = Message(t, "Awake"); ti.OnEnable = Message(t, "OnEnable"); ti.OnDisable = Message(t, "OnDisable");
				ti.Start = Message(t, "Start"); ti.Update = Message(t, "Update"); ti.LateUpdate = Message(t, "LateUpdate");
				ti.MouseDown = Message(t, "OnMouseDown"); ti.MouseUp = Message(t, "OnMouseUp"); ti.MouseEnter = Message(t, "OnMouseEnter");
				ti.MouseExit = Message(t, "OnMouseExit"); ti.MouseOver = Message(t, "OnMouseOver"); ti.MouseDrag = Message(t, "OnMouseDrag");
				ti.AppQuit = Message(t, "OnApplicationQuit");
				MethodInfo f = FindMethod(t, "OnApplicationFocus", new[] { typeof(bool) });
				if (f != null)
				{
					ParameterExpression p = Expression.Parameter(typeof(object)), b = Expression.Parameter(typeof(bool));
					ti.AppFocus = Expression.Lambda<Action<object, bool>>(Expression.Call(Expression.Convert(p, f.DeclaringType), f, b), p, b).Compile();
				}
			}
			List<FieldInfo> fill = new List<FieldInfo>(), copy = new List<FieldInfo>();
			List<int> kinds = new List<int>();
			if (game)
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					// Instantiate copies only the public fields gathered here, so a clone's
					// private [SerializeField] fields keep their initial values, and public fields
					// Unity does not serialize, such as a Dictionary, are shared with the
					// original; Unity copies the first and leaves the second fresh.
					if (fi.DeclaringType.Assembly == engineAsm || fi.IsInitOnly) continue;
					copy.Add(fi);
					int k = FillKind(fi.FieldType);
					if (k != 0) { fill.Add(fi); kinds.Add(k); }
				}
			}
			else
			{
				for (Type x = t; x != null && !baseTypes.Contains(x); x = x.BaseType)
					foreach (FieldInfo fi in x.GetFields(Declared))
						if (!fi.IsInitOnly && !fi.IsLiteral) copy.Add(fi);
			}
			ti.fill = fill.ToArray();
			ti.fillKind = kinds.ToArray();
			ti.copy = copy.ToArray();
			infos[t] = ti;
			return ti;
		}

		static int FillKind(Type ft)
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(ft) && ft.Assembly != engineAsm) return 1;
			if (typeof(Component).IsAssignableFrom(ft)) return 2;
			if (ft == typeof(Sprite) || ft == typeof(Texture2D) || ft == typeof(Texture) || ft == typeof(AudioClip) || ft == typeof(Material)) return 3;
			return 0;
		}

		static MethodInfo FindMethod(Type t, string name, Type[] args)
		{
			for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
			{
				MethodInfo m = x.GetMethod(name, Declared, null, args, null);
				if (m != null) return m;
			}
			return null;
		}

		static Action<object> Message(Type t, string name)
		{
			MethodInfo m = FindMethod(t, name, Type.EmptyTypes);
			if (m == null) return null;
			if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				return o => StartCoroutine((MonoBehaviour)o, (IEnumerator)Invoke(m, o, null), null);
			ParameterExpression p = Expression.Parameter(typeof(object));
			return Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(p, m.DeclaringType), m), p).Compile();
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
		}

		// A method by name for SendMessage / StartCoroutine(string): one parameter preferred when a value is sent.
		static MethodInfo Named(MonoBehaviour mb, string name, bool hasValue)
		{
			string key = hasValue ? name + "/1" : name;
			if (mb.info.named.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo zero = null, one = null;
			for (Type x = mb.GetType(); x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					if (n == 1 && one == null) one = m;
				}
			found = hasValue ? (one ?? zero) : (zero ?? one);
			mb.info.named[key] = found;
			return found;
		}

		internal static void Report(Exception e)
		{
			EngineHost.Errors.Add(e);
			Debug.LogException(e);
		}

		static void Call(Action<object> a, object target)
		{
			if (a == null) return;
			try { a(target); } catch (Exception e) { Report(e); }
		}

		// ---------------------------------------------------------------- lifecycle

		// Brings a script in line with its object's state: Awake on first activation, OnEnable/OnDisable on change,
		// coroutines stopped when the object is inactive.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.destroyed || b.pendingBatch) return;
			bool active = b._go.activeInHierarchy;
			if (!active && b.routines != null && b.routines.Count > 0) b.StopAllCoroutines();
			if (active && !b.awoken)
			{
				b.awoken = true;
				startQueue.Add(b);
				Call(b.info.Awake, b);
				if (b.destroyed) return;
				active = b._go.activeInHierarchy;
			}
			bool want = active && b._enabled && b.awoken;
			if (want && !b.notified) { b.notified = true; Call(b.info.OnEnable, b); }
			else if (!want && b.notified) { b.notified = false; Call(b.info.OnDisable, b); }
		}

		internal static void RefreshTree(Transform t)
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			CollectInChildren(t, typeof(MonoBehaviour), true, l);
			foreach (MonoBehaviour mb in l) Refresh(mb);
		}

		/// <summary>
		/// Unity leaves an unassigned reference null; here every null public field whose type
		/// FillKind marks gets a found or made value, before Awake, both in a build batch and for
		/// an added or instantiated component.
		/// </summary>
		static void Fill(Component c)
		{
			TypeInfo ti = c is MonoBehaviour mb ? mb.info : Info(c.GetType());
			for (int i = 0; i < ti.fill.Length; i++)
			{
				FieldInfo f = ti.fill[i];
				if (f.GetValue(c) != null) continue;
				object v = FillValue(c, f.FieldType, f.Name, ti.fillKind[i]);
				if (v != null) f.SetValue(c, v);
			}
		}

		static object FillValue(Component holder, Type ft, string name, int kind)
		{
			// Kind 1: with exactly one live script of the field's type (or a subclass) in the
			// scene, that one is used; with two or more, the field stays null; with none, a new
			// object named after the type is made to hold one.
			if (kind == 1)
			{
				Component only = null;
				int n = 0;
				foreach (KeyValuePair<Type, List<Component>> e in byType)
				{
					if (!ft.IsAssignableFrom(e.Key)) continue;
					foreach (Component c in e.Value)
						if (!c.destroyed && InScene(c._go)) { only = c; n++; }
				}
				if (n == 1) return only;
				if (n > 1) return null;
				GameObject g = new GameObject(ft.Name);
				g.madeByFill = true;
				return AddComponent(g, ft);
			}
			// Kind 2: the child named like the field, made when absent, is asked for the field's
			// type, so a field named label ends up pointing at the child called label.
			if (kind == 2)
			{
				Transform ch = holder.transform.Child(name);
				GameObject g = ch != null ? ch._go : MakeChild(holder.transform, name);
				if (ch == null) g.madeByFill = true;
				if (ft == typeof(GameObject)) return g;
				return g.GetComponent(ft);
			}
			// Kind 3: a blank asset named like the field; a Sprite here is 100x100 pixels at 1
			// pixel per unit, so it is 100 world units wide.
			if (ft == typeof(Sprite)) return Sprite.Blank(name);
			if (ft == typeof(AudioClip)) return new AudioClip { name = name };
			if (ft == typeof(Material)) return new Material { name = name };
			return new Texture2D(100, 100) { name = name };
		}

		static void RunBatch(Action build)
		{
			if (building) throw new InvalidOperationException("a build batch is already running");
			building = true;
			batch = new List<Component>();
			List<Component> list = batch;
			try
			{
				build();
				for (int i = 0; i < list.Count; i++) Fill(list[i]);
			}
			finally
			{
				building = false;
				batch = null;
				foreach (Component c in list) c.pendingBatch = false;
			}
			foreach (Component c in list)
			{
				if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && mb._go.activeInHierarchy)
				{
					mb.awoken = true;
					startQueue.Add(mb);
					Call(mb.info.Awake, mb);
				}
			}
			// Every Awake in the batch runs before any OnEnable; Unity calls each script's
			// OnEnable right after its own Awake.
			foreach (Component c in list) if (c is MonoBehaviour mb) Refresh(mb);
		}

		// ---------------------------------------------------------------- instantiate / destroy

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?._go;
			if (src == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> srcs = new List<Component>(), dsts = new List<Component>();
			GameObject root = CloneTree(src, null, map, srcs, dsts);
			root._name = src._name + "(Clone)";
			if (src.isPrefabRoot) root._active = true;
			root._transform._lp = position;
			root._transform._lr = rotation;
			for (int i = 0; i < srcs.Count; i++)
			{
				Component s = srcs[i], d = dsts[i];
				if (s is Behaviour sb) ((Behaviour)d)._enabled = sb._enabled;
				TypeInfo ti = d is MonoBehaviour mb ? mb.info : Info(d.GetType());
				foreach (FieldInfo f in ti.copy) f.SetValue(d, Remap(f.GetValue(s), map));
			}
			if (!building)
			{
				foreach (Component d in dsts) Fill(d);
				foreach (Component d in dsts) if (d is MonoBehaviour mb) Refresh(mb);
			}
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> srcs, List<Component> dsts)
		{
			GameObject g = new GameObject(src._name);
			g._active = src._active;
			g._tag = src._tag;
			g.layer = src.layer;
			map[src] = g;
			map[src._transform] = g._transform;
			Transform t = g._transform, st = src._transform;
			t._lp = st._lp; t._lr = st._lr; t._ls = st._ls;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			foreach (Component c in src.comps.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component d = CreateComponent(g, c.GetType());
				map[c] = d;
				srcs.Add(c);
				dsts.Add(d);
			}
			foreach (Transform ch in st._children.ToArray())
				if (!ch.destroyed) CloneTree(ch._go, t, map, srcs, dsts);
			return g;
		}

		// Object references into the cloned tree point at the clones; arrays and lists are copied.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object n) ? n : v;
			// A UnityEvent field becomes a new empty event, dropping its listeners; Unity's
			// Instantiate keeps the persistent listeners set in the editor.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < c.Length; i++) if (c.GetValue(i) is Object e) c.SetValue(Remap(e, map), i);
				return c;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(e is Object ? Remap(e, map) : e);
				return l;
			}
			return v;
		}

		internal static void QueueDestroy(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) DestroyObject(g, true);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c) { DestroyComponent(c); c._go.comps.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyObject(GameObject g, bool detach)
		{
			if (g.destroyed) return;
			foreach (Component c in g.comps.ToArray()) DestroyComponent(c);
			foreach (Transform ch in g._transform._children.ToArray()) DestroyObject(ch._go, false);
			if (detach && g._transform._parent != null) g._transform._parent._children.Remove(g._transform);
			g.destroyed = true;
			dirty = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.notified) { mb.notified = false; Call(mb.info.OnDisable, mb); }
				mb.StopAllCoroutines();
			}
			c.destroyed = true;
			dirty = true;
		}

		static void Compact()
		{
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			foreach (List<Component> l in byType.Values) l.RemoveAll(c => c.destroyed);
		}

		static void DestroyAll(bool messages)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed) continue;
				if (messages) { if (g._transform._parent == null) DestroyObject(g, false); }
				else
				{
					foreach (Component c in g.comps) c.destroyed = true;
					g.destroyed = true;
				}
			}
			foreach (Coroutine c in routines) c.done = true;
			objects.Clear(); behaviours.Clear(); byType.Clear();
			startQueue.Clear(); routines.Clear(); destroyQueue.Clear();
			hover = pressed = null;
			mainCam = null;
			eventSystem = null;
			dirty = false;
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string method)
		{
			if (e == null) return null;
			if (mb.destroyed || !mb._go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb._go._name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, e = e, method = method };
			if (mb.routines == null) mb.routines = new List<Coroutine>();
			mb.routines.Add(c);
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasValue)
		{
			MethodInfo m = Named(mb, methodName, hasValue);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { Arg(value, m.GetParameters()[0].ParameterType) };
			IEnumerator e;
			try { e = (IEnumerator)Invoke(m, mb, args); } catch (Exception ex) { Report(ex); return null; }
			return StartCoroutine(mb, e, methodName);
		}

		static void Step(Coroutine c)
		{
			object cur;
			try
			{
				if (c.done || !c.e.MoveNext()) { c.done = true; return; }
				cur = c.e.Current;
			}
			catch (Exception ex) { Report(ex); c.done = true; return; }
			c.lastFrame = frame;
			// Only a yielded Coroutine or WaitForSeconds delays longer; anything else, including a
			// nested IEnumerator or a custom yield instruction, resumes next frame, where Unity
			// first runs a yielded IEnumerator to its end or polls the instruction.
			c.waitFor = cur as Coroutine;
			c.resumeAt = cur is WaitForSeconds w ? time + w.seconds : 0;
		}

		static void RunCoroutines()
		{
			if (routines.Count == 0) return;
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				MonoBehaviour o = c.owner;
				if (o.destroyed || !o._go.activeInHierarchy) { c.done = true; continue; }
				if (c.lastFrame == frame) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (time + 1e-6 < c.resumeAt) continue;
				Step(c);
			}
			routines.RemoveAll(c =>
			{
				if (!c.done) return false;
				c.owner.routines?.Remove(c);
				return true;
			});
		}

		// ---------------------------------------------------------------- messages

		static object Arg(object value, Type pt)
		{
			if (value == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
			if (pt.IsInstanceOfType(value)) return value;
			if (value is IConvertible) return Convert.ChangeType(value, pt, CultureInfo.InvariantCulture);
			return value;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in go.comps.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = Named(mb, name, hasValue);
				if (m == null) continue;
				any = true;
				ParameterInfo[] ps = m.GetParameters();
				object r;
				try { r = Invoke(m, mb, ps.Length == 0 ? null : new[] { Arg(value, ps[0].ParameterType) }); }
				catch (Exception e) { Report(e); continue; }
				if (r is IEnumerator e2) StartCoroutine(mb, e2, null);
			}
			if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Send(GameObject go, Func<TypeInfo, Action<object>> pick)
		{
			if (go == null) return;
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Call(pick(mb.info), mb);
		}

		internal static void Broadcast(Func<TypeInfo, Action<object>> pick)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && mb._go.activeInHierarchy) Call(pick(mb.info), mb);
		}

		// The object the host put under the pointer, if it can take a click (active, and no only-disabled colliders).
		static GameObject Hit(bool addCollider, out Collider2D col)
		{
			col = null;
			GameObject p = EngineHost.Pointer;
			if (p == null || !p.activeInHierarchy) return null;
			bool hasAny = false;
			foreach (Component c in p.comps)
				if (c is Collider2D cc && !cc.destroyed)
				{
					hasAny = true;
					if (cc._enabled) { col = cc; return p; }
				}
			// An object with no collider at all still counts as hit, and PointerHit asks it for a
			// Collider2D; Unity sends OnMouse messages only to objects with an enabled collider
			// under the mouse.
			if (hasAny) return null;
			if (addCollider) col = (Collider2D)p.GetComponent(typeof(Collider2D));
			return p;
		}

		internal static RaycastHit2D PointerHit(Vector2 origin)
		{
			GameObject p = Hit(true, out Collider2D col);
			if (p == null || col == null) return new RaycastHit2D();
			return new RaycastHit2D { collider = col, point = origin };
		}

		static void MouseMessages()
		{
			GameObject p = Hit(false, out Collider2D col);
			if (!ReferenceEquals(p, hover))
			{
				if (hover != null) Send(hover, i => i.MouseExit);
				hover = p;
				if (p != null) Send(p, i => i.MouseEnter);
			}
			if (mouseDown[0])
			{
				if (p != null) { pressed = p; Send(p, i => i.MouseDown); }
			}
			else if (mouseHeld[0] && pressed != null) Send(pressed, i => i.MouseDrag);
			if (mouseUp[0] && (object)pressed != null)
			{
				GameObject was = pressed;
				pressed = null;
				if (was != null) Send(was, i => i.MouseUp);
			}
			if (p != null && ReferenceEquals(p, hover) && p.activeInHierarchy) Send(p, i => i.MouseOver);
		}

		// ---------------------------------------------------------------- frame

		internal static bool In(bool[] a, int b) { return b >= 0 && b < a.Length && a[b]; }

		internal static KeyCode KeyFromName(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			switch (n)
			{
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "return": case "enter": return KeyCode.Return;
				case "tab": return KeyCode.Tab;
				case "backspace": return KeyCode.Backspace;
				case "delete": return KeyCode.Delete;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			return Enum.TryParse(n, true, out KeyCode k) ? k : KeyCode.None;
		}

		static void RunStarts()
		{
			if (startQueue.Count == 0) return;
			MonoBehaviour[] snap = startQueue.ToArray();
			startQueue.Clear();
			foreach (MonoBehaviour b in snap)
			{
				if (b.destroyed || b.started) continue;
				if (b.notified) { b.started = true; Call(b.info.Start, b); }
				else startQueue.Add(b);
			}
		}

		static void RunUpdates(bool late)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b.started || !b.notified) continue;
				Call(late ? b.info.LateUpdate : b.info.Update, b);
			}
		}

		internal static void Frame()
		{
			if (building) throw new InvalidOperationException("Frame() inside a build batch");
			frame++;
			foreach (int b in pendingDown) if (b >= 0 && b < 3) { mouseDown[b] = true; mouseHeld[b] = true; }
			foreach (int b in pendingUp) if (b >= 0 && b < 3) { mouseUp[b] = true; mouseHeld[b] = false; }
			pendingDown.Clear(); pendingUp.Clear();
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();

			RunStarts();
			MouseMessages();
			RunUpdates(false);
			RunCoroutines();
			RunUpdates(true);

			for (int guard = 0; destroyQueue.Count > 0 && guard < 100; guard++)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			Compact();
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadSceneNow(s);
			}
			time += EngineHost.FrameTime * Time.timeScale;
			unscaledTime += EngineHost.FrameTime;
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
			keysDown.Clear();
			lastMousePosition = EngineHost.MousePosition;
		}

		internal static void LoadSceneNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
				return;
			}
			// DestroyAll checks no flag, so no object outlives the load, unlike Unity objects kept
			// with DontDestroyOnLoad.
			DestroyAll(true);
			sceneName = name;
			levelLoadTime = time;
			RunBatch(build);
		}

		internal static void Reset(string dataPath)
		{
			DestroyAll(false);
			building = false;
			batch = null;
			sceneName = "";
			pendingScene = null;
			time = unscaledTime = levelLoadTime = 0;
			frame = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3); Array.Clear(mouseHeld, 0, 3);
			pendingDown.Clear(); pendingUp.Clear(); keysDown.Clear(); pendingKeys.Clear();
			EngineHost.Pointer = null;
			EngineHost.MousePosition = Vector3.zero;
			lastMousePosition = Vector3.zero;
			EngineHost.QuitRequested = false;
			EngineHost.Errors.Clear();
			EngineHost.DataPath = dataPath;
			Screen.Reset();
			GUIUtility.hotControl = 0;
		}
	}
}
