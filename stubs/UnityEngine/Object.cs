// Stand-in for the Unity engine (not an engine): objects, game objects, components, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of every engine object. A destroyed object equals null and is false.</summary>
	public class Object
	{
		internal bool m_bDestroyed;
		string m_sName = "";
		public virtual string name { get => m_sName; set => m_sName = value; }

		static bool Alive(Object o) => !(o is null) && !o.m_bDestroyed;
		public static bool operator ==(Object a, Object b) { bool an = !Alive(a), bn = !Alive(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Destroyed at the end of the frame (OnDisable, OnDestroy).</summary>
		public static void Destroy(Object o) { if (Alive(o) && !EngineLoop.ms_lDestroy.Contains(o)) EngineLoop.ms_lDestroy.Add(o); }

		/// <summary>Keeps the object's root through level loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// A game object that is not a root marks its root, so the whole tree is kept. Unity
			// instead acts only on root game objects or components on them, and warns for any
			// other.
			if (go) go.transform.root.gameObject.m_bKeep = true;
		}

		public static Object FindObjectOfType(Type t) => GameObject.ms_lAll.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.m_lComps).FirstOrDefault(c => !c.m_bDestroyed && t.IsInstanceOfType(c));

		/// <summary>Clones a game object (or the object of a component) with its children; references
		/// inside the cloned hierarchy are pointed at the clones, as the engine does.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object n)) f.SetValue(c, n);
			if (copy.activeInHierarchy) EngineLoop.Activate(copy, true);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name, false) { tag = src.tag, m_bActive = src.m_bActive };
			map[src] = go;
			foreach (Component c in src.m_lComps)
			{
				// MemberwiseClone copies every field, private ones included, and leaves arrays and
				// lists shared with the original. Unity copies only serialized fields and gives
				// the clone its own copies of them.
				var n = (Component)c.MemberwiseClone();
				n.m_oGo = go; n.m_bAwoken = false; n.m_bStarted = false;
				if (n is Transform t) { t.m_oParent = parent; t.m_lChildren = new List<Transform>(); parent?.m_lChildren.Add(t); }
				go.m_lComps.Add(n); map[c] = n;
			}
			foreach (Transform ch in src.transform.m_lChildren.ToList()) CloneTree(ch.gameObject, go.transform, map);
			return go;
		}
	}

	/// <summary>A named object in the world holding components; found by name when active.</summary>
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> ms_lAll = new List<GameObject>();
		internal readonly List<Component> m_lComps = new List<Component>();
		internal bool m_bActive = true, m_bKeep;
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool bTransform)
		{
			this.name = name;
			ms_lAll.Add(this);
			if (bTransform) AddComponent(typeof(Transform));
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)m_lComps[0];
		public bool activeSelf => m_bActive;
		public bool activeInHierarchy => m_bActive && (transform.m_oParent == null || transform.m_oParent.gameObject.activeInHierarchy);
		public void SetActive(bool b)
		{
			if (b == m_bActive) return;
			bool was = activeInHierarchy;
			m_bActive = b;
			if (was != activeInHierarchy) EngineLoop.Activate(this, !was);
		}

		/// <summary>
		/// Only a whole name matches, so a path such as "Parent/Child" finds nothing here. Unity's
		/// Find walks a name containing '/' down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => ms_lAll.FirstOrDefault(g => !g.m_bDestroyed && g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => ms_lAll.FirstOrDefault(g => !g.m_bDestroyed && g.tag == tag && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => ms_lAll.Where(g => !g.m_bDestroyed && g.tag == tag && g.activeInHierarchy).ToArray();

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.m_oGo = this;
			m_lComps.Add(c);
			if (!EngineLoop.ms_bBuilding && activeInHierarchy) EngineLoop.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string typeName) => AddComponent(EngineLoop.FindType(typeName));

		public Component GetComponent(Type t) => m_lComps.FirstOrDefault(c => !c.m_bDestroyed && t.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		/// <summary>The first component whose class, or a base class, has the name.</summary>
		public Component GetComponent(string typeName) => m_lComps.FirstOrDefault(c => !c.m_bDestroyed && Named(c.GetType(), typeName));
		static bool Named(Type t, string s) => t != null && (t.Name == s || Named(t.BaseType, s));

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options, false);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => SendMessage(methodName, value, options, true);

		/// <summary>Calls the method on every script of the object (public or not, inherited too): with a
		/// value the one-argument form, else (or when there is none) the one without arguments.</summary>
		void SendMessage(string methodName, object value, SendMessageOptions options, bool bValue)
		{
			bool bFound = false;
			foreach (MonoBehaviour c in m_lComps.OfType<MonoBehaviour>().ToList())
			{
				if (c.m_bDestroyed) continue;
				MethodInfo m = (bValue ? EngineLoop.FindMethod(c.GetType(), methodName, 1) : null) ?? EngineLoop.FindMethod(c.GetType(), methodName, 0);
				if (m != null) { bFound = true; EngineLoop.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value }); }
				else if (EngineLoop.FindMethod(c.GetType(), methodName, 1) != null)
				{
					bFound = true;
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ". Calling function " + methodName + " with no parameters but the function requires 1.");
				}
			}
			if (!bFound && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (object " + name + ")");
		}
	}

	/// <summary>Part of a game object.</summary>
	public class Component : Object
	{
		internal GameObject m_oGo;
		internal bool m_bAwoken, m_bStarted;
		public GameObject gameObject => m_oGo;
		public Transform transform => m_oGo.transform;
		public override string name { get => m_oGo.name; set => m_oGo.name = value; }

		public Renderer renderer => m_oGo.renderer;
		public Rigidbody rigidbody => m_oGo.rigidbody;
		public Collider collider => m_oGo.collider;
		public Animation animation => m_oGo.animation;
		public Camera camera => m_oGo.camera;
		public ParticleSystem particleSystem => m_oGo.particleSystem;

		public Component GetComponent(Type t) => m_oGo.GetComponent(t);
		public T GetComponent<T>() => m_oGo.GetComponent<T>();
		public Component GetComponent(string typeName) => m_oGo.GetComponent(typeName);

		public void SendMessage(string methodName) => m_oGo.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_oGo.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_oGo.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_oGo.SendMessage(methodName, value, options);
	}

	/// <summary>A component that can be enabled; OnEnable/OnDisable follow `enabled`.</summary>
	public class Behaviour : Component
	{
		bool m_bEnabled = true;
		public bool enabled
		{
			get => m_bEnabled;
			set
			{
				if (value == m_bEnabled) return;
				m_bEnabled = value;
				if (m_bAwoken && !m_bDestroyed && gameObject.activeInHierarchy) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	/// <summary>Base of the game's scripts: life cycle messages and coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour m_oOwner;
		internal IEnumerator m_oRoutine;
		internal bool m_bDone;
		internal object m_oWait;
		internal int m_iFrame;
	}

	/// <summary>An asynchronous level load; a coroutine yielding it waits until done.</summary>
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public int priority { get; set; }
	}
}
