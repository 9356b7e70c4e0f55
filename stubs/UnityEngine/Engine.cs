// Stand-in for the part of the Unity engine that a game never sees: the player loop, the scene loader
// and the script lifecycle. The host program registers scene builders here and steps frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>
		/// Exceptions thrown by scripts, logged and kept here as Unity logs them and goes on.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>
		/// Clears every object, scene, setting and input, for a fresh start.
		/// </summary>
		public static void Reset(int theSeed = 1)
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			builders.Clear();
			Errors.Clear();
			pendingScene = null;
			pendingOperation = null;
			Application.loadedLevelName = string.Empty;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			AudioListener.volume = 1;
			Random.InitState(theSeed);
		}

		public static void RegisterScene(string theName, Action theBuilder)
		{
			builders[theName] = theBuilder;
		}

		/// <summary>
		/// Objects from the root of the hierarchy, in creation order (prefabs left out).
		/// </summary>
		public static List<GameObject> Roots()
		{
			return objects.FindAll(go => go.transform.parent == null && !go.m_Prefab && !go.m_Destroyed);
		}

		/// <summary>
		/// Takes an object out of the scene: it gets no callbacks and no Find sees it, and Instantiate
		/// makes live copies of it.
		/// </summary>
		public static GameObject MarkPrefab(GameObject theGO)
		{
			theGO.m_Prefab = true;
			return theGO;
		}

		/// <summary>
		/// Loads a scene now, outside the frame loop (the host's first scene).
		/// </summary>
		public static void LoadScene(string theName)
		{
			pendingScene = theName;
			EndOfFrame();
		}

		/// <summary>
		/// Runs frames of theStep seconds each until theSeconds have passed (at least one frame).
		/// </summary>
		public static void Run(float theSeconds, float theStep = 0.02f)
		{
			int frames = Math.Max(1, (int)Math.Round(theSeconds / theStep));
			for (int i = 0; i < frames; i++) Step(theStep);
		}

		public static void Step(float theStep = 0.02f)
		{
			Time.BeginFrame(theStep);
			Input.BeginFrame();
			foreach (Behaviour b in LiveBehaviours()) EnsureStarted(b);
			ResumeCoroutines(true);
			foreach (Behaviour b in LiveBehaviours())
			{
				EnsureStarted(b);
				if (b.m_IsOn) Call(b, "Update");
			}
			ResumeCoroutines(false);
			foreach (Behaviour b in LiveBehaviours())
				if (b.m_IsOn && b.m_Started) Call(b, "LateUpdate");
			EndOfFrame();
		}

		static List<Behaviour> LiveBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.IsLive)
					foreach (Component c in go.m_Components.ToArray())
						if (c is Behaviour b && b.m_IsOn) list.Add(b);
			return list;
		}

		static void EnsureStarted(Behaviour theB)
		{
			if (!theB.m_IsOn || theB.m_Started || theB.m_Destroyed) return;
			theB.m_Started = true;
			Call(theB, "Start");
		}

		static void ResumeCoroutines(bool theFixedPhase)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.IsReady(theFixedPhase)) c.Advance();
			coroutines.RemoveAll(c => c.m_Done);
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] doomed = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in doomed)
				{
					if (o.m_Destroyed) continue;
					if (o is GameObject go) DestroyNow(go);
					else DestroyComponent((Component)o);
				}
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				BuildScene(scene);
				if (op != null) op.isDone = true;
			}
		}

		static void BuildScene(string theName)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.m_Kept) DestroyNow(go);
			Application.loadedLevelName = theName;
			int first = objects.Count;
			building = true;
			try
			{
				builders[theName]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.IsLive) SyncObject(go);
		}

		internal static void RequestScene(string theName, AsyncOperation theOperation)
		{
			if (!builders.ContainsKey(theName))
			{
				Debug.LogError("Level '" + theName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = theName;
			pendingOperation = theOperation;
		}

		internal static void Register(GameObject theGO)
		{
			theGO.m_Registered = true;
			objects.Add(theGO);
		}

		static void DestroyNow(GameObject theGO)
		{
			if (theGO.m_Destroyed) return;
			foreach (Transform child in theGO.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in theGO.m_Components.ToArray()) DestroyComponent(c);
			theGO.transform.AttachTo(null);
			theGO.m_Destroyed = true;
			objects.Remove(theGO);
		}

		static void DestroyComponent(Component theC)
		{
			if (theC is Behaviour b)
			{
				foreach (Coroutine c in coroutines)
					if (c.m_Owner == b) c.m_Done = true;
				SetOn(b, false);
				if (b.m_Awoken) Call(b, "OnDestroy");
			}
			theC.m_Destroyed = true;
			if (!(theC is Transform)) theC.gameObject.m_Components.Remove(theC);
		}

		/// <summary>
		/// Brings every script under theGO up to date with its active state: Awake the first time its
		/// object is active, then OnEnable or OnDisable on each change.
		/// </summary>
		internal static void SyncTree(GameObject theGO)
		{
			if (!theGO.IsLive) return;
			SyncObject(theGO);
			foreach (Transform child in theGO.transform.m_Children.ToArray()) SyncTree(child.gameObject);
		}

		static void SyncObject(GameObject theGO)
		{
			foreach (Component c in theGO.m_Components.ToArray()) Sync(c);
		}

		internal static void Sync(Component theC)
		{
			if (!(theC is Behaviour b) || b.m_Destroyed || !b.gameObject.IsLive) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, "Awake");
			}
			SetOn(b, active && b.enabled && b.m_Awoken && !b.m_Destroyed);
		}

		static void SetOn(Behaviour theB, bool theOn)
		{
			if (theB.m_IsOn == theOn) return;
			theB.m_IsOn = theOn;
			if (!theOn && !theB.gameObject.activeInHierarchy)
				foreach (Coroutine c in coroutines)
					if (c.m_Owner == theB) c.m_Done = true;
			Call(theB, theOn ? "OnEnable" : "OnDisable");
		}

		internal static MethodInfo FindMethod(Type theType, string theName)
		{
			if (methods.TryGetValue((theType, theName), out MethodInfo found)) return found;
			for (Type t = theType; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == theName && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(theType, theName)] = found;
			return found;
		}

		static void Call(Behaviour theB, string theName)
		{
			MethodInfo m = FindMethod(theB.GetType(), theName);
			if (m != null && m.GetParameters().Length == 0) Invoke(theB, m, null);
		}

		static void Invoke(Component theC, MethodInfo theM, object[] theArgs)
		{
			try
			{
				object result = theM.Invoke(theC, theArgs);
				if (result is System.Collections.IEnumerator routine && theC is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Message(GameObject theGO, string theName, object theValue, bool theHasValue)
		{
			foreach (Component c in theGO.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), theName);
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { theHasValue ? theValue : null };
				Invoke(c, m, args);
			}
		}
	}
}
