// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): written from the app's scripts' calls; the engine itself is not rebuilt. Scene bookkeeping,
// messages and the frame loop live in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Instantiate ((Object)original);
		}

		public static Object Instantiate (Object original)
		{
			return EngineHost.Clone (original);
		}

		public static void Destroy (Object obj)
		{
			if (obj)
				EngineHost.toDestroy.Add (obj);
		}

		public static void DestroyImmediate (Object obj)
		{
			EngineHost.DestroyNow (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof(T));
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in EngineHost.objects.ToArray ()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType (go))
					return go;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c))
						return c;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool isPrefab;
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name) : this (name, false)
		{
		}

		internal GameObject (string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			if (!prefab)
				EngineHost.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			EngineHost.ChangeActivation (this, () => active = value);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (EngineHost.Live (this))
				EngineHost.WakeComponent (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add ((T)(object)c);
			return found.ToArray ();
		}

		public void SendMessage (string methodName)
		{
			EngineHost.SendMessage (this, methodName, false, null);
		}

		public void SendMessage (string methodName, object value)
		{
			EngineHost.SendMessage (this, methodName, true, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}

		public void SendMessage (string methodName, object value)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour mb && EngineHost.Live (gameObject) && mb.awoken)
					EngineHost.SetLive (mb, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineHost.StartCoroutine (this, routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			// Stops every coroutine running this routine, whichever MonoBehaviour started it;
			// Unity's StopCoroutine only stops coroutines started on this behaviour.
			foreach (Coroutine c in EngineHost.coroutines)
				if (ReferenceEquals (c.routine, routine))
					c.done = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in EngineHost.coroutines)
				if (c.owner == this)
					c.done = true;
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 position {
			// Only the parent's position is added, its rotation and scale are ignored, unlike
			// Unity's Transform, which applies all three.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform == value)
					return;
				// Setting the parent leaves localPosition as it was, so the world position shifts
				// with the new parent; Unity keeps the world position and changes the local one.
				EngineHost.ChangeActivation (gameObject, () => {
					if (parentTransform != null)
						parentTransform.children.Remove (this);
					parentTransform = value;
					if (value != null) {
						value.children.Add (this);
						if (value.gameObject.isPrefab)
							EngineHost.MakePrefab (gameObject);
					}
				});
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform Find (string path)
		{
			Transform current = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part) {
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}
	}
}
