// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members the game's scripts call, working as Unity does where the
// scripts rely on it (a destroyed object equals null, deferred Destroy, Instantiate copies a whole tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		static bool IsNull(Object theO)
		{
			return ReferenceEquals(theO, null) || theO.m_Destroyed;
		}

		public static bool operator ==(Object theA, Object theB)
		{
			bool aNull = IsNull(theA), bNull = IsNull(theB);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(theA, theB);
		}

		public static bool operator !=(Object theA, Object theB)
		{
			return !(theA == theB);
		}

		public static implicit operator bool(Object theO)
		{
			return !IsNull(theO);
		}

		public override bool Equals(object theOther)
		{
			return (theOther == null && m_Destroyed) || ReferenceEquals(this, theOther);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object theOriginal)
		{
			return Clone(theOriginal, null, null);
		}

		public static Object Instantiate(Object theOriginal, Vector3 thePosition, Quaternion theRotation)
		{
			return Clone(theOriginal, thePosition, theRotation);
		}

		/// <summary>
		/// Destroy happens at the end of the frame, as in Unity.
		/// </summary>
		public static void Destroy(Object theObj)
		{
			if (!IsNull(theObj)) Engine.destroyQueue.Add(theObj);
		}

		public static void DontDestroyOnLoad(Object theTarget)
		{
			GameObject go = theTarget as GameObject ?? ((Component)theTarget).gameObject;
			go.transform.root.gameObject.m_Kept = true;
		}

		/// <summary>
		/// Copies the whole tree of the original with its components and their fields; references to
		/// objects inside the tree point to the copies, delegates are not carried over.
		/// </summary>
		static Object Clone(Object theOriginal, Vector3? thePosition, Quaternion? theRotation)
		{
			GameObject source = theOriginal as GameObject ?? ((Component)theOriginal).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<GameObject>();
			GameObject copy = CloneObject(source, null, map, copies);
			copy.name = source.name + "(Clone)";
			foreach (GameObject go in copies)
				foreach (Component c in go.m_Components)
					if (!(c is Transform)) RemapFields(c, map);
			copy.transform.position = thePosition ?? source.transform.position;
			copy.transform.rotation = theRotation ?? source.transform.rotation;
			foreach (GameObject go in copies) Engine.Register(go);
			Engine.SyncTree(copy);
			return map[theOriginal];
		}

		static GameObject CloneObject(GameObject theSource, Transform theParent, Dictionary<Object, Object> theMap, List<GameObject> theCopies)
		{
			GameObject copy = new GameObject(theSource.name, false);
			copy.tag = theSource.tag;
			copy.m_Active = theSource.m_Active;
			theMap[theSource] = copy;
			theMap[theSource.transform] = copy.transform;
			copy.transform.localPosition = theSource.transform.localPosition;
			copy.transform.localRotation = theSource.transform.localRotation;
			copy.transform.localScale = theSource.transform.localScale;
			if (theParent != null) copy.transform.AttachTo(theParent);
			theCopies.Add(copy);
			foreach (Component c in theSource.m_Components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private ones included, and copies lists and
				// other reference fields shallowly, so the copy shares them with the original
				// (only Object references and Object arrays are remapped later). Unity's
				// Instantiate instead copies only serialized fields, gives the copy its own lists,
				// and leaves non-serialized private fields at their initial values.
				Component cc = (Component)c.MemberwiseClone();
				cc.m_GameObject = copy;
				if (cc is Behaviour b) b.ResetState();
				copy.m_Components.Add(cc);
				theMap[c] = cc;
			}
			foreach (Transform child in theSource.transform.m_Children)
				CloneObject(child.gameObject, copy.transform, theMap, theCopies);
			return copy;
		}

		static void RemapFields(Component theC, Dictionary<Object, Object> theMap)
		{
			for (Type t = theC.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine") continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(theC);
					if (value is Delegate) f.SetValue(theC, null);
					else if (value is Object o && theMap.TryGetValue(o, out Object mapped)) f.SetValue(theC, mapped);
					else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && theMap.TryGetValue(e, out Object me)) na.SetValue(me, i);
						f.SetValue(theC, na);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Kept;
		internal bool m_Prefab;
		internal bool m_Registered;
		readonly Transform m_Transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string theName) : this(theName, true)
		{
		}

		internal GameObject(string theName, bool theRegister)
		{
			name = theName;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (theRegister) Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_Active; }
		}

		public bool activeInHierarchy
		{
			get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Live objects are in the loaded scene (not prefabs, not destroyed) once the scene is built.
		/// </summary>
		internal bool IsLive
		{
			get { return m_Registered && !m_Destroyed && !Engine.building && !m_Transform.root.gameObject.m_Prefab; }
		}

		public void SetActive(bool theValue)
		{
			if (m_Active == theValue) return;
			m_Active = theValue;
			Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type theType)
		{
			foreach (RequireComponent r in theType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			Component c = (Component)Activator.CreateInstance(theType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (IsLive) Engine.Sync(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) list.Add(t);
			return list.ToArray();
		}

		public Component GetComponent(Type theType)
		{
			foreach (Component c in m_Components)
				if (theType.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public Component GetComponent(string theTypeName)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == theTypeName && !c.m_Destroyed) return c;
			return null;
		}

		/// <summary>
		/// Depth first over active objects, this one included.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			CollectInChildren(this, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject theGO, List<T> theList)
		{
			if (!theGO.activeInHierarchy || theGO.m_Destroyed) return;
			foreach (Component c in theGO.m_Components)
				if (c is T t && !c.m_Destroyed) theList.Add(t);
			foreach (Transform child in theGO.m_Transform.m_Children.ToArray())
				CollectInChildren(child.gameObject, theList);
		}

		/// <summary>
		/// Calls the method of that name, private ones included, on every script of this object.
		/// </summary>
		public void SendMessage(string theMethodName)
		{
			Engine.Message(this, theMethodName, null, false);
		}

		public void SendMessage(string theMethodName, object theValue)
		{
			Engine.Message(this, theMethodName, theValue, true);
		}

		public void BroadcastMessage(string theMethodName)
		{
			BroadcastMessage(theMethodName, null, false);
		}

		public void BroadcastMessage(string theMethodName, object theValue)
		{
			BroadcastMessage(theMethodName, theValue, true);
		}

		void BroadcastMessage(string theMethodName, object theValue, bool theHasValue)
		{
			if (!activeInHierarchy) return;
			Engine.Message(this, theMethodName, theValue, theHasValue);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.BroadcastMessage(theMethodName, theValue, theHasValue);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public static GameObject FindWithTag(string theTag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == theTag && go.IsLive && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string theTag)
		{
			return FindWithTag(theTag);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(string theTypeName)
		{
			return m_GameObject.GetComponent(theTypeName);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string theMethodName)
		{
			m_GameObject.SendMessage(theMethodName);
		}

		public void SendMessage(string theMethodName, object theValue)
		{
			m_GameObject.SendMessage(theMethodName, theValue);
		}

		public void BroadcastMessage(string theMethodName)
		{
			m_GameObject.BroadcastMessage(theMethodName);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}
	}

	/// <summary>
	/// Position and rotation of a child are kept relative to its parent (scale is kept but not
	/// composed).
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				AttachTo(value);
				position = pos;
				rotation = rot;
				if (wasActive != gameObject.activeInHierarchy) Engine.SyncTree(gameObject);
			}
		}

		internal void AttachTo(Transform theParent)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = theParent;
			if (theParent != null) theParent.m_Children.Add(this);
		}

		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int theIndex)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here, whereas
			// Unity throws its own UnityException for a child out of bounds.
			return m_Children[theIndex];
		}

		/// <summary>
		/// Finds a descendant by a path of names ("a/b"), inactive ones included.
		/// </summary>
		public Transform Find(string thePath)
		{
			Transform t = this;
			foreach (string part in thePath.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part && !c.m_Destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string thePath)
		{
			return Find(thePath);
		}

		/// <summary>
		/// Rotates about a local axis by an angle in radians.
		/// </summary>
		public void RotateAroundLocal(Vector3 theAxis, float theAngle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(theAngle * Mathf.Rad2Deg, theAxis);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_IsOn;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (gameObject.IsLive) Engine.Sync(this);
			}
		}

		internal virtual void ResetState()
		{
			m_Awoken = m_Started = m_IsOn = false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object theMessage)
		{
			Debug.Log(theMessage);
		}

		/// <summary>
		/// Runs the routine up to its first yield now; it is resumed by the frame loop and stops with
		/// this object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator theRoutine)
		{
			return StartCoroutine(theRoutine, null);
		}

		public Coroutine StartCoroutine(string theMethodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), theMethodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), theMethodName);
		}

		Coroutine StartCoroutine(IEnumerator theRoutine, string theName)
		{
			Coroutine c = new Coroutine(this, theRoutine, theName);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.m_Done = true;
				return c;
			}
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string theMethodName)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.m_Owner == this && c.m_Name == theMethodName) c.m_Done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.m_Owner == this) c.m_Done = true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float theSeconds)
		{
			m_Seconds = theSeconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly string m_Name;
		readonly IEnumerator m_Routine;
		internal bool m_Done;
		internal object m_Wait;
		internal float m_ResumeTime;
		internal int m_YieldFrame;

		internal Coroutine(MonoBehaviour theOwner, IEnumerator theRoutine, string theName)
		{
			m_Owner = theOwner;
			m_Routine = theRoutine;
			m_Name = theName;
		}

		/// <summary>
		/// Whether what the routine waits on is over; fixed-update waits resume in the fixed phase.
		/// </summary>
		internal bool IsReady(bool theFixedPhase)
		{
			if (m_Done || Time.frameCount <= m_YieldFrame) return false;
			if (m_Wait is WaitForFixedUpdate) return theFixedPhase;
			if (theFixedPhase) return false;
			if (m_Wait is WaitForSeconds) return Time.time + 1e-4f >= m_ResumeTime;
			if (m_Wait is AsyncOperation op) return op.isDone;
			if (m_Wait is WWW www) return www.isDone;
			if (m_Wait is Coroutine co) return co.m_Done;
			return true;
		}

		internal void Advance()
		{
			bool more;
			try
			{
				more = m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				m_Done = true;
				return;
			}
			m_Wait = m_Routine.Current;
			m_YieldFrame = Time.frameCount;
			if (m_Wait is WaitForSeconds w) m_ResumeTime = Time.time + w.m_Seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type theType)
		{
			m_Type = theType;
		}
	}
}
