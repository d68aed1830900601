// Stand-in for the Unity engine's player loop: the frame loop used by the host. It keeps the scene's GameObjects,
// calls the lifecycle messages by name (Start, Update, LateUpdate, OnDestroy...), steps coroutines and Invoke
// calls, runs deferred destroys and scene loads, all on a fixed 1/60 s step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EnginePlayer
	{
		internal sealed class Invocation
		{
			internal readonly string method;
			internal readonly float at;
			internal Invocation(string method, float at) { this.method = method; this.at = at; }
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		static readonly List<Action> frameCallbacks = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;

		public static bool QuitRequested { get; internal set; }
		public static string CurrentSceneName { get; private set; } = "";
		public static int ExceptionCount { get; private set; }

		/// All live GameObjects of the scene in creation order.
		public static IEnumerable<GameObject> GameObjects => objects.Where(g => !g.destroyed).ToList();
		internal static IEnumerable<GameObject> LiveObjects() { foreach (GameObject g in objects) if (!g.destroyed) yield return g; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		/// A GameObject kept outside the scene, like a prefab asset: no lifecycle messages until it is instantiated.
		public static GameObject CreatePrefab(string name) => new GameObject(name, true);

		/// Makes `prefab` (and its children) an asset that Resources.Load(name) returns.
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			foreach (Transform t in prefab.transform.SelfAndDescendants())
			{
				t.gameObject.isAsset = true;
				objects.Remove(t.gameObject);
			}
			assets[name] = prefab;
		}
		/// Any other asset the code loads by name with Resources.Load or finds with Resources.FindObjectsOfTypeAll.
		public static void RegisterAsset(string name, Object asset) { assets[name] = asset; }
		internal static Object Asset(string name) => assets.TryGetValue(name, out Object o) ? o : null;
		internal static IEnumerable<Object> Assets() => assets.Values;

		/// Calls `callback` once per frame, after coroutines and before LateUpdate.
		public static void AddFrameCallback(Action callback) { frameCallbacks.Add(callback); }

		/// Loads a scene now (the first scene); during a frame use SceneManager.LoadScene, which loads at the frame's end.
		/// An unknown name is logged as an error and the current scene stays.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			CurrentSceneName = name;
			build();
		}
		internal static void RequestScene(string name) { pendingScene = name; }

		/// One whole frame: input edges, Start, Update, Invoke, coroutines, frame callbacks, LateUpdate,
		/// end-of-frame coroutines, destroys and a pending scene load.
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "Update");
			RunInvokes();
			StepCoroutines(false);
			foreach (Action a in frameCallbacks.ToList()) Guard(a);
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "LateUpdate");
			StepCoroutines(true);
			RunDestroys();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		/// Destroys every object and forgets the scene state, for a fresh game in the same process. Registered
		/// scenes, assets and frame callbacks stay.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			CurrentSceneName = "";
			QuitRequested = false;
			ExceptionCount = 0;
			Time.Reset();
			Input.ResetState();
			Application.ResetDataPath();
			PlayerPrefs.Forget();
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.awoken && Live(b))
					{
						b.started = true;
						any = true;
						Send(b, "Start");
					}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
			return methods[(type, name)] = mi;
		}

		/// Calls a lifecycle message by name when the object's class has it; an exception is logged and the frame goes on.
		internal static object Send(Object target, string message)
		{
			MethodInfo mi = FindMethod(target.GetType(), message);
			if (mi == null) return null;
			try { return mi.Invoke(target, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}
		static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { LogException(e); }
		}
		static void LogException(Exception e)
		{
			ExceptionCount++;
			Debug.LogException(e);
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in Behaviours())
				foreach (Invocation inv in b.invokes.ToList())
				{
					if (inv.at > Time.time || b.destroyed) continue;
					b.invokes.Remove(inv);
					if (b.gameObject.activeInHierarchy) Send(b, inv.method);
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			owner.coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine co in b.coroutines.ToList())
					if (!co.done && !b.destroyed && (co.wait is WaitForEndOfFrame) == endOfFrame && Ready(co)) Advance(co);
			foreach (MonoBehaviour b in Behaviours()) b.coroutines.RemoveAll(c => c.done);
		}
		static bool Ready(Coroutine co)
		{
			if (co.wait == null) return Time.frameCount > co.yieldFrame;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= co.resumeAt;
				case Coroutine child: return child.done;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				default: return true;
			}
		}
		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { co.done = true; return; }
			object w = co.routine.Current;
			if (w is IEnumerator nested && !(w is CustomYieldInstruction)) w = StartCoroutine(co.owner, nested);
			co.wait = w;
			co.yieldFrame = Time.frameCount;
			if (w is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
			else if (w is WaitForSecondsRealtime wr) co.resumeAt = Time.realtimeSinceStartup + wr.seconds;
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
			pendingDestroy.Add((obj, at));
		}
		static void RunDestroys()
		{
			var due = pendingDestroy.Where(p => p.at <= Time.time).ToList();
			pendingDestroy.RemoveAll(p => p.at <= Time.time);
			foreach (var p in due) if (!p.obj.destroyed) DestroyNow(p.obj);
			objects.RemoveAll(g => g.destroyed);
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject g)
			{
				foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList())
				{
					GameObject o = t.gameObject;
					bool active = o.activeInHierarchy;
					foreach (Component c in o.components.ToList()) Remove(c, active);
					o.destroyed = true;
				}
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				Remove(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Remove(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && !c.gameObject.isAsset)
			{
				if (active && b.enabled) Send(b, "OnDisable");
				if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
				if (b.awoken) Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}
	}
}
