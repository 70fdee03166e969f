// Stand-in for the Unity engine (not an engine): the fixed-step frame loop the host drives,
// the life cycle of components, coroutines, level loading, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the stand-in: runs frames, feeds input, builds scenes.</summary>
	public static class EngineLoop
	{
		/// <summary>Length of one frame in seconds (Time.deltaTime).</summary>
		public const float DeltaTime = 1f / 30f;
		/// <summary>Builds the named scene's objects; called by every level load, with Awake deferred
		/// until it returns (so inspector values set by the builder are there, as in a loaded scene).</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; private set; }
		/// <summary>The player preferences file: environment variable GAME_PREFS, else player.prefs.</summary>
		public static string PrefsFile => Environment.GetEnvironmentVariable("GAME_PREFS") is string s && s != "" ? s : "player.prefs";

		internal static readonly List<Object> ms_lDestroy = new List<Object>();
		internal static readonly List<Coroutine> ms_lCoroutines = new List<Coroutine>();
		internal static bool ms_bBuilding;
		static int ms_iFrame;
		static string ms_sPendingLevel;
		static AsyncOperation ms_oPendingOp;
		static readonly Dictionary<(Type, string, int), MethodInfo> ms_dMethods = new Dictionary<(Type, string, int), MethodInfo>();

		#region Host API
		/// <summary>Runs one frame: Start, Update, coroutines, destruction, then a level load asked for.</summary>
		public static void Step()
		{
			ms_iFrame++;
			Time.deltaTime = DeltaTime;
			Time.time += DeltaTime;
			Time.realtimeSinceStartup += DeltaTime;
			List<MonoBehaviour> l = StartPending();
			foreach (MonoBehaviour b in l) if (Live(b) && b.m_bStarted) Call(b, "Update");
			foreach (Coroutine co in ms_lCoroutines.ToList())
			{
				if (!ms_lCoroutines.Contains(co) || co.m_iFrame == ms_iFrame || Waiting(co)) continue;
				Resume(co);
			}
			while (ms_lDestroy.Count > 0) { Object o = ms_lDestroy[0]; ms_lDestroy.RemoveAt(0); DestroyNow(o); }
			Input.ms_hsDown.Clear(); Input.ms_hsUp.Clear();
			if (ms_sPendingLevel != null)
			{
				string s = ms_sPendingLevel; AsyncOperation op = ms_oPendingOp;
				ms_sPendingLevel = null; ms_oPendingOp = null;
				LoadScene(s);
				if (op != null) op.isDone = true;
			}
		}

		/// <summary>Runs the Start of the live scripts not started yet, as the engine does before a frame's
		/// input events and Updates; returns the scripts of the active objects.</summary>
		public static List<MonoBehaviour> StartPending()
		{
			List<MonoBehaviour> l = GameObject.ms_lAll.Where(g => g.activeInHierarchy).SelectMany(g => g.m_lComps).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in l) if (Live(b) && !b.m_bStarted) { b.m_bStarted = true; Call(b, "Start"); }
			return l;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / DeltaTime); i > 0; i--) Step(); }

		/// <summary>Loads a scene at once: destroys every root not kept by DontDestroyOnLoad, calls
		/// SceneBuilder, then wakes (Awake, OnEnable) what it built.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in GameObject.ms_lAll.Where(g => g.transform.m_oParent == null && !g.m_bKeep).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			if (SceneBuilder == null) Debug.LogWarning("No scene builder: scene " + name + " is empty");
			ms_bBuilding = true;
			try { SceneBuilder?.Invoke(name); }
			finally { ms_bBuilding = false; }
			foreach (GameObject go in GameObject.ms_lAll.ToList())
				foreach (Component c in go.m_lComps.ToList())
					if (!c.m_bDestroyed && go.activeInHierarchy) Wake(c);
		}

		/// <summary>Presses the pointer ("mouse 0") at a screen position in the next frame.</summary>
		public static void PointerDown(Vector3 screenPos) { Input.mousePosition = screenPos; KeyDown("mouse 0"); }
		/// <summary>Releases the pointer at a screen position in the next frame.</summary>
		public static void PointerUp(Vector3 screenPos) { Input.mousePosition = screenPos; KeyUp("mouse 0"); }
		/// <summary>A key (\"mouse 0\" is the pointer) goes down in the next frame.</summary>
		public static void KeyDown(string key) => Input.ms_hsDown.Add(key);
		public static void KeyUp(string key) => Input.ms_hsUp.Add(key);
		/// <summary>Moves the pointer (held or not) to a screen position for the next frame.</summary>
		public static void PointerMove(Vector3 screenPos) => Input.mousePosition = screenPos;

		/// <summary>Forgets the whole world without callbacks (objects, coroutines, pending loads, time,
		/// input, the prefs held in memory), so a test starts afresh in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.ms_lAll) { go.m_bDestroyed = true; foreach (Component c in go.m_lComps) c.m_bDestroyed = true; }
			GameObject.ms_lAll.Clear(); ms_lDestroy.Clear(); ms_lCoroutines.Clear();
			ms_sPendingLevel = null; ms_oPendingOp = null; QuitRequested = false;
			Time.time = Time.realtimeSinceStartup = 0f;
			Input.ms_hsDown.Clear(); Input.ms_hsUp.Clear();
			Input.mousePosition = Input.acceleration = Vector3.zero;
			Application.loadedLevelName = "";
			PlayerPrefs.ms_dValues = null;
		}
		#endregion

		#region Life cycle
		static bool Live(MonoBehaviour b) => !b.m_bDestroyed && b.m_bAwoken && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Wake(Component c)
		{
			if (c.m_bAwoken) return;
			c.m_bAwoken = true;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.m_bDestroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		/// <summary>An object became active (Awake/OnEnable) or inactive (OnDisable, coroutines stop) in the hierarchy.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			if (ms_bBuilding) return;
			foreach (Component c in go.m_lComps.ToList())
			{
				if (go.activeInHierarchy != on) return;
				if (c.m_bDestroyed) continue;
				if (on) { if (!c.m_bAwoken) Wake(c); else if (c is Behaviour b && b.enabled) Call(c, "OnEnable"); }
				else if (c.m_bAwoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
			}
			if (!on) ms_lCoroutines.RemoveAll(co => co.m_oOwner.gameObject == go);
			foreach (Transform t in go.transform.m_lChildren.ToList()) if (t.gameObject.m_bActive) Activate(t.gameObject, on);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_bDestroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.m_lChildren.ToList()) DestroyNow(t.gameObject);
				bool bActive = go.activeInHierarchy;
				foreach (Component c in go.m_lComps.ToList()) Remove(c, bActive);
				go.transform.m_oParent?.m_lChildren.RemoveAll(t => ReferenceEquals(t, go.transform));
				GameObject.ms_lAll.RemoveAll(g => ReferenceEquals(g, go));
				go.m_bDestroyed = true;
			}
			else if (o is Component c) { if (!(c is Transform)) { Remove(c, c.gameObject.activeInHierarchy); c.gameObject.m_lComps.RemoveAll(x => ReferenceEquals(x, c)); } }
			else o.m_bDestroyed = true;
		}

		static void Remove(Component c, bool bActive)
		{
			if (c.m_bDestroyed) return;
			if (c.m_bAwoken && bActive && c is Behaviour b && b.enabled) Call(c, "OnDisable");
			if (c.m_bAwoken) Call(c, "OnDestroy");
			c.m_bDestroyed = true;
			ms_lCoroutines.RemoveAll(co => co.m_oOwner == c);
		}

		internal static void QuitAll()
		{
			foreach (Component c in GameObject.ms_lAll.ToList().SelectMany(g => g.m_lComps.ToList())) if (!c.m_bDestroyed) Call(c, "OnApplicationQuit");
			QuitRequested = true;
		}

		internal static void RequestLoad(string name, AsyncOperation op) { ms_sPendingLevel = name; ms_oPendingOp = op; }
		#endregion

		#region Reflection
		/// <summary>A method of a script (its class or a base class below MonoBehaviour, any access) by name and argument count.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (ms_dMethods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return ms_dMethods[(type, name, args)] = m;
		}

		internal static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m != null) Invoke(c, m, null);
		}

		/// <summary>Calls a script method; an exception is logged as the engine does, and the frame goes on.
		/// A method returning IEnumerator runs as a coroutine.</summary>
		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (Exception e) { Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString()); }
		}

		internal static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
			.Select(a => a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false)).FirstOrDefault(t => t != null)
			?? throw new ArgumentException("No component type " + name);
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { m_oOwner = owner, m_oRoutine = routine };
			ms_lCoroutines.Add(co);
			Resume(co);
			return co;
		}

		static bool Waiting(Coroutine co) => co.m_oWait is AsyncOperation op ? !op.isDone : co.m_oWait is Coroutine c && !c.m_bDone;

		static void Resume(Coroutine co)
		{
			bool bMore = false;
			co.m_iFrame = ms_iFrame;
			try { bMore = co.m_oRoutine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
			if (!bMore) { co.m_bDone = true; ms_lCoroutines.Remove(co); return; }
			co.m_oWait = co.m_oRoutine.Current;
		}
		#endregion
	}

	/// <summary>Game time, advanced by EngineLoop.Step.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; } = EngineLoop.DeltaTime;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	/// <summary>Input as the host feeds it (EngineLoop.PointerDown/PointerUp/KeyDown/KeyUp).</summary>
	public static class Input
	{
		internal static readonly HashSet<string> ms_hsDown = new HashSet<string>(), ms_hsUp = new HashSet<string>();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKeyDown(string name) => ms_hsDown.Contains(name);
		/// <summary>A key by code, under the name the engine gives it ("escape").</summary>
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static bool GetKeyUp(string name) => ms_hsUp.Contains(name);
	}
}
