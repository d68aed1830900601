// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// ScriptableObject): components are plain C# objects on a GameObject; lifecycle messages (Awake, OnEnable, Start,
// Update, ...) are called by name through EnginePlayer, which also does the deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => id;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null)) return !Alive(b);
			if (ReferenceEquals(b, null)) return !Alive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !Alive(this);
		public override int GetHashCode() => id;
		/// <summary>
		/// Unity's ToString gives the full type name, as in "Cube (UnityEngine.GameObject)". This
		/// stub uses the short name, so the same object prints as "Cube (GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		internal virtual Object CloneObject() => ((Object)MemberwiseClone()).Renewed();
		internal Object Renewed() { id = ++nextId; destroyed = false; return this; }

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static Object Instantiate(Object original) => Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, t => t.SetParent(parent, false));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, t => { t.position = position; t.rotation = rotation; });
		/// A GameObject (or a component's whole GameObject) is copied with its children, placed, then awoken.
		static Object Clone(Object original, Action<Transform> place)
		{
			if (original is GameObject go) return go.CloneHierarchy(place);
			if (original is Component c) return c.gameObject.CloneHierarchy(place).components[c.gameObject.components.IndexOf(c)];
			Object o = original.CloneObject();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj)) EnginePlayer.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (Alive(obj)) EnginePlayer.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj is GameObject go ? go : (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in EnginePlayer.LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isAsset;
		bool _active = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool isStatic { get; set; }
		public int layer { get; set; }
		/// <summary>
		/// Unity throws when a tag that is not defined is assigned. This stub accepts any string,
		/// so CompareTag never meets an undefined tag.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			if (!asset) EnginePlayer.Register(this);
		}

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (_active != value) ChangeActivity(transform, () => _active = value);
		}
		/// Runs `change` and sends OnEnable/OnDisable to every object under `root` whose activeInHierarchy it flipped.
		internal static void ChangeActivity(Transform root, Action change)
		{
			var all = root.SelfAndDescendants().ToList();
			var before = all.Select(t => t.gameObject.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < all.Count; i++)
				if (before[i] != all[i].gameObject.activeInHierarchy) all[i].gameObject.ActiveChanged(!before[i]);
		}
		internal void ActiveChanged(bool nowActive)
		{
			if (isAsset) return;
			foreach (Component c in components.ToList())
			{
				if (!(c is Behaviour b)) continue;
				if (nowActive)
				{
					if (!b.awoken) b.DoAwake();
					if (b.enabled) EnginePlayer.Send(b, "OnEnable");
				}
				else
				{
					if (b.enabled && b.awoken) EnginePlayer.Send(b, "OnDisable");
					if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			}
		}

		/// <summary>
		/// Unity logs an error when CompareTag is given a tag that is not defined. This stub just
		/// compares strings and returns false.
		/// </summary>
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in rc.types)
					if (GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is Behaviour b && !isAsset && activeInHierarchy)
			{
				b.DoAwake();
				if (b.enabled && activeInHierarchy && !b.destroyed) EnginePlayer.Send(b, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			// Unity's GetComponentInParent skips parents whose GameObject is inactive unless
			// includeInactive is set. This loop checks no activity and returns the first match on
			// any ancestor.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		/// <summary>
		/// Unity's GameObject.Find treats a name containing '/' as a path through the hierarchy.
		/// This stub compares the whole string with each object's name, so "A/B" only matches an
		/// object named exactly that.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in EnginePlayer.LiveObjects())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject CloneHierarchy(Action<Transform> place)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneInto(null, map);
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) RemapFields(c, map);
			place?.Invoke(root.transform);
			foreach (Transform t in root.transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						if (c is Behaviour b && b.DoAwake() && b.enabled && !b.destroyed) EnginePlayer.Send(b, "OnEnable");
			return root;
		}
		GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(parent == null ? name + "(Clone)" : name, false) { _active = _active, isStatic = isStatic, layer = layer, tag = tag };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.CopyLocal(transform);
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = c.CloneComponent();
				copy.Attach(g);
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.CloneInto(g.transform, map);
			return g;
		}
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			// Unity also remaps references held inside serialized arrays and lists. This walk
			// rewrites only fields whose own type is an Object, so references inside a collection
			// still point at the originals.
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object to))
						f.SetValue(c, to);
		}
	}

	public class Component : Object
	{
		GameObject _gameObject;
		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject?.transform;
		public override string name { get => _gameObject?.name; set { if (_gameObject != null) _gameObject.name = value; } }
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		internal void Attach(GameObject g) { _gameObject = g; }
		internal virtual Component CloneComponent()
		{
			// Unity's Instantiate copies only serialized fields, gives the rest their initial
			// values and deep-copies serialized lists. MemberwiseClone copies every field, private
			// and non-serialized ones too, and the clone shares any list or array with the
			// original.
			var c = (Component)((Object)MemberwiseClone()).Renewed();
			if (c is Behaviour b) b.ResetRuntimeState();
			return c;
		}
		public bool CompareTag(string t) => _gameObject.tag == t;
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => _gameObject.GetComponent(type);
		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy && awoken)
					EnginePlayer.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
		/// Sends Awake once; false when it had already been sent.
		internal bool DoAwake()
		{
			if (awoken) return false;
			awoken = true;
			EnginePlayer.Send(this, "Awake");
			return true;
		}
		internal virtual void ResetRuntimeState() { awoken = false; started = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<EnginePlayer.Invocation> invokes = new List<EnginePlayer.Invocation>();
		internal override void ResetRuntimeState()
		{
			base.ResetRuntimeState();
			coroutines = new List<Coroutine>();
			invokes = new List<EnginePlayer.Invocation>();
		}
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => EnginePlayer.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)EnginePlayer.FindMethod(GetType(), methodName).Invoke(this, null));
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines) if (c.routine == routine) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }

		public void Invoke(string methodName, float time) => invokes.Add(new EnginePlayer.Invocation(methodName, Time.time + time));
		public void CancelInvoke() => invokes.Clear();
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			EnginePlayer.Send(o, "Awake");
			EnginePlayer.Send(o, "OnEnable");
			return o;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal void CopyLocal(Transform o) { localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale; }
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n)
		{
			string[] parts = n.Split('/');
			Transform t = this;
			foreach (string p in parts)
			{
				t = t.children.FirstOrDefault(c => c.name == p);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			GameObject.ChangeActivity(this, () =>
			{
				_parent?.children.Remove(this);
				_parent = p;
				p?.children.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Vector3 TransformPoint(Vector3 p)
		{
			for (Transform t = this; t != null; t = t._parent)
				p = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, p);
			return p;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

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
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

	}

	public class YieldInstruction { }
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting => false;
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame;
	}
}
