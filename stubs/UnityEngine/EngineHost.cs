// Stand-in for the Unity player loop and scene manager: not Unity API. The host (example/) and the tests
// drive the engine stand-in through it: scenes, frames of game time, prefabs (templates in no scene),
// messages found by name, coroutines, Instantiate's copies and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static int suspended;
		static int frame;
		static bool inEndOfFrame;
		internal static int pendingLevel = -1;

		public static int PendingDownloads { get { return WWW.pending; } }

		// Blocks until every download under way has finished; the next frame shows their results.
		public static void SettleDownloads ()
		{
			WWW.Settle ();
		}

		// What the stand-in device answers when the app asks for a permission.
		public static bool PermissionsGranted = true;

		public static IEnumerable<GameObject> Roots {
			get { return objects.Where (go => go.transform.parent == null).ToArray (); }
		}

		public static void Reset ()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			coroutines.Clear ();
			toDestroy.Clear ();
			scenes.Clear ();
			pendingLevel = -1;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Random.Reset ();
			PermissionsGranted = true;
		}

		public static void RegisterScene (int index, Action build)
		{
			scenes [index] = build;
		}

		public static void LoadScene (int index)
		{
			foreach (GameObject root in Roots)
				DestroyNow (root);
			objects.Clear ();
			coroutines.Clear ();
			toDestroy.Clear ();
			suspended++;
			try {
				scenes [index] ();
			} finally {
				suspended--;
			}
			foreach (GameObject root in Roots)
				if (root.activeSelf)
					Wake (root);
		}

		public static GameObject Prefab (string name)
		{
			return new GameObject (name, true);
		}

		public static GameObject Find (string path)
		{
			string[] parts = path.Split (new[] { '/' }, 2);
			foreach (GameObject root in Roots)
				if (root.name == parts [0]) {
					if (parts.Length == 1)
						return root;
					Transform found = root.transform.Find (parts [1]);
					if (found != null)
						return found.gameObject;
				}
			return null;
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			WWW.Publish ();
			MonoBehaviour[] behaviours = Behaviours ();
			foreach (MonoBehaviour mb in behaviours)
				if (mb.live && !mb.started && !mb.destroyed) {
					mb.started = true;
					Call (mb, "Start", false, null);
				}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.live && mb.started && !mb.destroyed)
					Call (mb, "Update", false, null);
			RunCoroutines (false);
			inEndOfFrame = true;
			RunCoroutines (true);
			inEndOfFrame = false;
			foreach (Object o in toDestroy.ToArray ())
				DestroyNow (o);
			toDestroy.Clear ();
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene (level);
			}
		}

		static MonoBehaviour[] Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb)
						list.Add (mb);
			return list.ToArray ();
		}

		// ---- activation ----

		internal static bool Live (GameObject go)
		{
			return suspended == 0 && !go.isPrefab && !go.destroyed && go.activeInHierarchy;
		}

		internal static void ChangeActivation (GameObject go, Action change)
		{
			bool was = Live (go);
			change ();
			bool now = Live (go);
			if (!was && now)
				Wake (go);
			else if (was && !now && !go.destroyed)
				Sleep (go);
		}

		internal static void WakeComponent (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken) {
				mb.awoken = true;
				Call (mb, "Awake", false, null);
			}
			if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
				SetLive (mb, true);
		}

		static void Wake (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				WakeComponent (c);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf && go.activeInHierarchy)
					Wake (child.gameObject);
		}

		static void Sleep (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour mb) {
					if (mb.live)
						SetLive (mb, false);
					foreach (Coroutine co in coroutines)
						if (co.owner == mb)
							co.done = true;
				}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Sleep (child.gameObject);
		}

		internal static void SetLive (MonoBehaviour mb, bool value)
		{
			mb.live = value;
			Call (mb, value ? "OnEnable" : "OnDisable", false, null);
		}

		internal static void MakePrefab (GameObject go)
		{
			go.isPrefab = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				MakePrefab (child.gameObject);
		}

		// ---- destruction ----

		internal static void DestroyNow (Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					DestroyNow (child.gameObject);
				foreach (Component c in go.components.ToArray ())
					DestroyComponent (c);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				objects.Remove (go);
				go.destroyed = true;
			} else if (obj is Component c && !(c is Transform)) {
				DestroyComponent (c);
				c.gameObject.components.Remove (c);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyComponent (Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken) {
				if (mb.live)
					SetLive (mb, false);
				foreach (Coroutine co in coroutines)
					if (co.owner == mb)
						co.done = true;
				Call (mb, "OnDestroy", false, null);
			}
			c.destroyed = true;
		}

		// ---- messages ----

		static MethodInfo FindMethod (Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length == parameters)
						return m;
			return null;
		}

		internal static bool Call (Component c, string name, bool hasArg, object arg)
		{
			MethodInfo m = hasArg ? FindMethod (c.GetType (), name, 1) : null;
			object[] args = null;
			if (m != null) {
				try {
					args = new[] { Convert (arg, m.GetParameters () [0].ParameterType) };
				} catch (SystemException e) {
					Debug.LogError ("SendMessage " + name + " cannot take " + arg + ": " + e.Message);
					return true;
				}
			} else
				m = FindMethod (c.GetType (), name, 0);
			if (m == null)
				return false;
			try {
				object result = m.Invoke (c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb)
					StartCoroutine (mb, routine);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
			return true;
		}

		static object Convert (object value, Type type)
		{
			if (value == null || type.IsInstanceOfType (value))
				return value;
			return System.Convert.ChangeType (value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void SendMessage (GameObject go, string name, bool hasArg, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Call (c, name, hasArg, arg);
			if (!received)
				Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c)
		{
			try {
				if (!c.routine.MoveNext ()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Debug.LogException (e);
				return;
			}
			object current = c.routine.Current;
			c.endOfFrame = current is WaitForEndOfFrame;
			c.readyFrame = c.endOfFrame && !inEndOfFrame ? frame : frame + 1;
			c.wait = current;
			if (current is WaitForSeconds w)
				c.until = Time.time + w.seconds;
			else if (current is IEnumerator nested)
				c.wait = StartCoroutine (c.owner, nested);
		}

		static bool Ready (Coroutine c)
		{
			if (c.readyFrame > frame)
				return false;
			if (c.wait is WaitForSeconds)
				return Time.time >= c.until;
			if (c.wait is Coroutine child)
				return child.done;
			if (c.wait is WWW www)
				return www.isDone;
			return true;
		}

		static void RunCoroutines (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (c.done || c.endOfFrame != endOfFrame)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (Ready (c))
					Step (c);
			}
			coroutines.RemoveAll (c => c.done);
		}

		// ---- Instantiate ----

		internal static Object Clone (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			suspended++;
			GameObject copy;
			try {
				copy = CloneTree (source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map.ToArray ())
					if (pair.Key is Component from && !(from is Transform))
						CopyFields (from, (Component)pair.Value, map);
			} finally {
				suspended--;
			}
			if (Live (copy))
				Wake (copy);
			return (Object)map [original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name);
			map [source] = copy;
			map [source.transform] = copy.transform;
			copy.SetActive (source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = copy.AddComponent (c.GetType ());
					if (c is Behaviour b)
						((Behaviour)n).enabled = b.enabled;
					map [c] = n;
				}
			foreach (Transform child in source.transform.children)
				CloneTree (child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields (Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(EngineHost).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Delegate).IsAssignableFrom (f.FieldType) || f.IsDefined (typeof(NonSerializedAttribute)))
						continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)
						continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		/// <summary>
		/// Only engine objects are mapped to their copies, and arrays and generic lists are
		/// rebuilt. Any other reference value, such as an instance of a serializable class or a
		/// dictionary, ends up shared between the original and the copy. Unity's Instantiate
		/// instead gives the copy its own serialized class instances and resets unserialized
		/// fields.
		/// </summary>
		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object o)
				return map.TryGetValue (o, out object mapped) ? mapped : o;
			if (value is Material m)
				return m.Copy ();
			if (value is Array a) {
				Array copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue (Remap (a.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					copy.Add (Remap (item, map));
				return copy;
			}
			return value;
		}
	}
}
