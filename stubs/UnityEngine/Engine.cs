// Stand-in for the Unity player loop: scenes, frames, lifecycle messages, coroutines, triggers and the reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loadingAsset;
		static List<Component> pendingAwake;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static List<string> sceneOrder = new List<string>();
		static string pendingScene;
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Per-frame hooks of the add-on stand-ins (tweens, animators, messages).</summary>
		public static event Action onUpdate;
		/// <summary>Text collected from GUILayout in the last frame.</summary>
		public static List<string> guiText = new List<string>();
		public static string guiPress;
		public static bool quitRequested;

		public static void RegisterScene(string name, Action builder)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = builder;
		}
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }
		/// <summary>The scene's name as registered, whatever case it was asked for in.</summary>
		internal static string SceneName(string name) { return sceneOrder.First(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase)); }
		/// <summary>Every live object, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
		internal static void RequestLoad(string name) { pendingScene = name; }

		/// <summary>Builds objects as a scene does: fields are set before any Awake runs.</summary>
		public static void Build(Action builder)
		{
			bool outer = pendingAwake == null;
			if (outer) pendingAwake = new List<Component>();
			try { builder(); }
			finally
			{
				if (outer)
				{
					var list = pendingAwake; pendingAwake = null;
					foreach (Component c in list) Awaken(c);
				}
			}
		}

		/// <summary>Loads a scene at once, as the next frame would.</summary>
		public static void LoadScene(string name)
		{
			if (pendingScene == null) Application.LoadLevel(name);
			if (pendingScene != null) DoLoad();
		}

		static void DoLoad()
		{
			string name = pendingScene; pendingScene = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			overlaps.Clear();
			var survivors = objects.ToList();
			Time.levelLoadTime = Time.time;
			Build(scenes[name]);
			int index = sceneOrder.FindIndex(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
			// Only objects that survived the load get OnLevelWasLoaded, whereas Unity also sends
			// it to the new scene's objects. The index is the registration order, not a build
			// index.
			foreach (GameObject go in survivors) Send(go, "OnLevelWasLoaded", index);
		}

		internal static void Awaken(Component c)
		{
			if (pendingAwake != null) { pendingAwake.Add(c); return; }
			if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			if (!(c is MonoBehaviour mb)) return;
			Call(c, "Awake", null);
			if (mb.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
		}

		internal static void Enable(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (!c.awoken) Awaken(c);
				else if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null);
			}
			foreach (Transform t in go.transform.children.ToList()) if (t.gameObject.active) Enable(t.gameObject);
		}

		internal static void Disable(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToList()) if (t.gameObject.active) Disable(t.gameObject);
			foreach (Component c in go.components.ToList()) if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable", null);
			coroutines.RemoveAll(r => r.owner.gameObject == go);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Disable(go);
				foreach (Transform t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToList()) if (c.awoken) Call(c, "OnDestroy", null);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
				if (c.awoken) Call(c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			coroutines.RemoveAll(r => r.owner.destroyed || r.owner.gameObject.destroyed);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a message by name, private ones included; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object[] args)
		{
			var m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			int n = m.GetParameters().Length;
			object[] a = n == 0 ? null : (args ?? new object[n]);
			try
			{
				object r = m.Invoke(c, a);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogError(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + " in " + c.GetType().Name + "." + name + "\n" + ex.InnerException.StackTrace);
			}
			return true;
		}

		static void Send(GameObject go, string name, params object[] args)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
				if (c is Behaviour b && b.enabled && !c.destroyed && c.awoken) Call(c, name, args);
		}

		static void Broadcast(string name)
		{
			foreach (GameObject go in objects.ToList()) Send(go, name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception ex)
			{
				co.done = true;
				Debug.LogError(ex.GetType().Name + ": " + ex.Message + " in coroutine of " + co.owner.GetType().Name + "\n" + ex.StackTrace);
				return;
			}
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				// A yielded Coroutine or any other wait object is treated like null and resumes
				// next pass, whereas Unity waits for a yielded Coroutine to finish.
				bool ready = co.wait is WaitForEndOfFrame ? endOfFrame
					: co.wait is WaitForSeconds ? !endOfFrame && Time.time >= co.resumeAt
					: !endOfFrame;
				if (ready) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Calls Start on the enabled scripts not yet started, as a frame begins, before its input.</summary>
		public static void StartPending()
		{
			foreach (GameObject go in objects.ToList())
				foreach (Component c in go.components.ToList())
					if (!c.started && c.awoken && c is Behaviour b && b.enabled && go.activeInHierarchy && !c.destroyed)
					{
						c.started = true;
						Call(c, "Start", null);
					}
		}

		/// <summary>One frame of the player loop, <paramref name="seconds"/> long in real time.</summary>
		public static void Frame(float seconds = 0.02f)
		{
			if (pendingScene != null) DoLoad();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			// FixedUpdate runs once per frame here, while Unity runs it zero or more times per
			// frame at its fixed timestep.
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				CheckTriggers();
			}
			Broadcast("Update");
			RunCoroutines(false);
			onUpdate?.Invoke();
			Broadcast("LateUpdate");
			guiText.Clear();
			Broadcast("OnGUI");
			guiPress = null;
			RunCoroutines(true);
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList(); destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds, float step = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f && !quitRequested; t += step) Frame(step);
		}

		static void CheckTriggers()
		{
			var cols = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (cols[i].gameObject != cols[j].gameObject && cols[i].Overlaps(cols[j])) now.Add((cols[i], cols[j]));
			foreach (var p in now.Where(p => !overlaps.Contains(p)).ToList())
			{
				Send(p.Item1.gameObject, "OnTriggerEnter", p.Item2);
				Send(p.Item2.gameObject, "OnTriggerEnter", p.Item1);
			}
			foreach (var p in overlaps.Where(p => !now.Contains(p)).ToList())
			{
				if (p.Item1.destroyed || p.Item2.destroyed) continue;
				Send(p.Item1.gameObject, "OnTriggerExit", p.Item2);
				Send(p.Item2.gameObject, "OnTriggerExit", p.Item1);
			}
			overlaps = now;
		}

		/// <summary>Forgets every object, scene state, event hook, input and pref, as a fresh player.</summary>
		public static void Reset()
		{
			pendingAwake = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); overlaps.Clear();
			pendingScene = null; pendingAwake = null; guiText.Clear(); guiPress = null; quitRequested = false;
			onReset?.Invoke();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; Random.seed = 0;
			Application.loadedLevelName = "";
			Input.EndFrame();
			PlayerPrefs.Reset();
		}
		public static event Action onReset;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			});
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			go.transform.eulerAngles = src.transform.eulerAngles;
			if (parent != null) { go.transform.parent = parent; go.transform.localPosition = src.transform.localPosition; }
			foreach (Component c in src.components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, go.transform, map);
			foreach (Component cc in go.components.Skip(1)) Awaken(cc);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of game scripts are never copied, even with SerializeField,
					// which Unity's Instantiate does copy.
					if (!f.IsPublic && !engineType) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length && copy.Rank == 1; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) copy.Add(MapValue(x, map));
				return copy;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
