// Stand-in for the Unity engine: the host side (scenes, frames, life cycle, coroutines, Invoke,
// deferred Destroy and LoadLevel, input set by the host) and the static services the scripts call
// (Time, Application, Screen, Input, Debug, PlayerPrefs, GUI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
		internal static List<(AudioSource source, AudioClip clip, bool oneShot)> sounds = new List<(AudioSource, AudioClip, bool)>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int suspend, frame, pendingLevel = -1;
		internal static GameObject mouseDown, mouseUp;
		internal static Vector2? touchBegin, touchEnd;
		internal static List<Touch> touches = new List<Touch>();
		internal static string guiPressed;
		internal static bool inGui;
		internal static float mouseX, mouseY;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Where log, error and sound lines go.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Fire1 is held while this is set.</summary>
		public static bool HoldFire;

		/// <summary>Starts the engine afresh: screen size, the prefs file (null keeps them in memory) and the build list.</summary>
		public static void Start(int width, int height, string prefsFile, TextWriter output, params (string name, Action build)[] buildList)
		{
			foreach (var go in objects) go.destroyed = true;
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); sounds.Clear();
			Physics.touching.Clear(); Physics.ignore = new bool[32, 32];
			scenes = buildList.ToList();
			Screen.width = width; Screen.height = height;
			Output = output;
			PlayerPrefs.Load(prefsFile);
			Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			pendingLevel = -1; mouseDown = mouseUp = null; touchBegin = touchEnd = null; guiPressed = null; HoldFire = false;
			Random.rng = new System.Random(1);
		}

		/// <summary>Every object of the loaded scene, active or not, prefabs left out.</summary>
		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.isPrefab && !g.destroyed).ToList();

		/// <summary>Makes a template that belongs to no scene: no life cycle, no messages, not found by Find.</summary>
		public static T Prefab<T>(T template) where T : Object
		{
			GameObject go = template as GameObject ?? (template as Component).gameObject;
			void Mark(Transform t) { t.gameObject.isPrefab = true; foreach (Transform c in t) Mark(c); }
			Mark(go.transform);
			return template;
		}

		public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

		/// <summary>The active objects whose path is NAME or ends with "/NAME".</summary>
		public static List<GameObject> FindAll(string name) =>
			objects.Where(g => g.activeInHierarchy && ("/" + PathOf(g)).EndsWith("/" + name)).ToList();

		public static void Click(GameObject go) => mouseDown = go;
		public static void Touch(Vector2 screenPosition) => touchBegin = screenPosition;
		public static void PressGui(string label) => guiPressed = label;
		public static void MoveMouse(float dx, float dy) { mouseX = dx; mouseY = dy; }

		public static void LoadLevelNow(int index)
		{
			pendingLevel = index;
			EndOfFrame();
		}

		/// <summary>Runs one frame of 1/60 s real time.</summary>
		public static void Frame()
		{
			frame++;
			// Each frame advances a fixed 1/60 s of real time, whereas Unity measures the time the
			// frame really took.
			Time.realtimeSinceStartup += 1 / 60f;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			touches.Clear();
			if (touchEnd is Vector2 end) touches.Add(new Touch { position = end, phase = TouchPhase.Ended });
			touchEnd = touchBegin;
			if (touchBegin is Vector2 begin) touches.Add(new Touch { position = begin, phase = TouchPhase.Began });
			touchBegin = null;
			if (mouseUp) { mouseUp.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); mouseUp.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver); }
			mouseUp = mouseDown;
			if (mouseDown) mouseDown.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			mouseDown = null;

			foreach (var mb in behaviours.ToList())
				if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate is never sent in this stub, while Unity calls it on its own fixed
			// physics timestep.
			Physics.Step();
			Each("Update");
			foreach (var inv in invokes.ToList())
				if (inv.due <= Time.time && invokes.Remove(inv) && inv.owner) Call(inv.owner, inv.method);
			foreach (var co in coroutines.ToList())
				if (!co.done && frame >= co.resumeFrame && Time.time >= co.resumeAt) Step(co);
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			inGui = true;
			Each("OnGUI");
			inGui = false;
			guiPressed = null;
			mouseX = mouseY = 0;
			EndOfFrame();
		}

		static void Each(string method)
		{
			foreach (var mb in behaviours.ToList()) if (mb.live) Call(mb, method);
		}

		static void EndOfFrame()
		{
			foreach (var d in pendingDestroys.ToList())
				if (d.due <= Time.time && pendingDestroys.Remove(d)) DestroyNow(d.obj);
			foreach (var s in sounds)
				if (s.source && s.source.enabled && !s.source.mute && s.source.gameObject.activeInHierarchy && (s.oneShot || s.source.isPlaying && s.source.clip == s.clip))
					Output.WriteLine("sound: " + s.clip.name);
			sounds.Clear();
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (var go in objects.ToList()) if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); Physics.touching.Clear();
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			suspend++;
			try { scenes[level].build(); } finally { suspend--; }
			foreach (var go in objects.ToList()) Wake(go);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var all = go.GetComponentsInChildren(typeof(Transform), true).Select(t => t.gameObject).ToList();
				// Only OnDisable runs before removal. OnDestroy is never sent, unlike Unity, which
				// calls it on each destroyed behaviour, including those removed by a level load.
				foreach (var g in all) foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
				foreach (var g in all) { g.destroyed = true; objects.Remove(g); foreach (var c in g.components) Forget(c); }
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) Disable(mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Forget(c);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
		}

		static void Forget(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Remove(mb);
			foreach (var co in coroutines) if (co.owner == mb) co.done = true;
			invokes.RemoveAll(i => i.owner == mb);
		}

		// Awake (for every behaviour of an active object) and OnEnable (for enabled ones).
		static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!mb.awoken && go.activeInHierarchy && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
				Sync(mb);
			}
		}

		/// <summary>Brings the behaviours of go and its descendants in line with their active state.</summary>
		internal static void Refresh(GameObject root)
		{
			if (suspend > 0) return;
			Wake(root);
			foreach (var mb in root.components.OfType<MonoBehaviour>().ToList()) Sync(mb);
			foreach (Transform child in root.transform) Refresh(child.gameObject);
		}

		internal static void Sync(MonoBehaviour mb)
		{
			if (suspend > 0 || !mb.awoken) return;
			bool active = mb.gameObject.activeInHierarchy;
			bool want = mb.enabled && active && !mb.destroyed;
			if (want && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
			else if (!want && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			if (!active) foreach (var co in coroutines) if (co.owner == mb) co.done = true;
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				if (!co.owner || !co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; LogException(e); return; }
			co.resumeFrame = frame + 1;
			// Only WaitForSeconds delays the next step, and any other yielded value resumes next
			// frame. Unity waits for a yielded Coroutine to finish before resuming.
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			suspend++;
			try
			{
				copy = CopyTree(src, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.transform.position = position ?? src.transform.position;
				copy.transform.rotation = rotation ?? src.transform.rotation;
				copy.name = src.name + "(Clone)";
			}
			finally { suspend--; }
			Refresh(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Engine components copy all their state; scripts copy public and [SerializeField] fields.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					if (t.Assembly != typeof(Object).Assembly && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object value = f.GetValue(src);
					if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
					else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
						value = copy;
					}
					f.SetValue(dst, value);
				}
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		internal static bool Call(MonoBehaviour mb, string name, object value = null)
		{
			var m = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				var ps = m.GetParameters();
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		// Message arguments are converted to the parameter type: 1.5f to int gives 1, an int to float.
		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type == typeof(int)) return (int)System.Convert.ToDouble(value);
			return System.Convert.ChangeType(value, type);
		}

		/// <summary>Calls method on every behaviour of the active targets; no receiver with RequireReceiver logs an error.</summary>
		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var go in targets.ToList())
				if (go.activeInHierarchy)
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
						if (!mb.destroyed) received |= Call(mb, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Output.WriteLine($"error: SendMessage {method} has no receiver!");
		}

		internal static void LogException(Exception e)
		{
			var at = new System.Diagnostics.StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly != typeof(Object).Assembly)?.GetMethod();
			Output.WriteLine($"error: {e.GetType().Name}: {e.Message} (in {at?.DeclaringType?.Name}.{at?.Name})");
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Returns the raw deltaTime, whereas Unity smooths this value over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount => Engine.scenes.Count;
		/// <summary>
		/// This is always LinuxPlayer in this stub, while Unity reports the platform that is
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < levelCount) Engine.pendingLevel = index;
			else Debug.LogError($"Level {index} couldn't be loaded because it is not in the build list");
		}

		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => s.name == name);
			if (index >= 0) Engine.pendingLevel = index;
			else Debug.LogError($"Level '{name}' couldn't be loaded because it is not in the build list");
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 320;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>
		/// Only Fire1 can be held, so every other button reads false and every other axis reads 0.
		/// Unity reads the names set up in its input manager and reports an error for unknown ones.
		/// </summary>
		public static bool GetButton(string name) => name == "Fire1" && Engine.HoldFire;
		public static float GetAxis(string name) => name == "Mouse X" ? Engine.mouseX : name == "Mouse Y" ? Engine.mouseY : 0;
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output.WriteLine(message);
		public static void LogError(object message) => Engine.Output.WriteLine("error: " + message);
	}

	/// <summary>
	/// Button draws nothing and ignores its rectangle, whereas Unity draws the button and reports a
	/// real click on it.
	/// </summary>
	public static class GUI
	{
		/// <summary>True in the OnGUI call after the host pressed the button with this label.</summary>
		public static bool Button(Rect position, string text) => Engine.inGui && Engine.guiPressed == text;
	}

	/// <summary>Kept in a key=value file written on each SetInt, or in memory when no file is named.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

		/// <summary>
		/// The file is rewritten on every call, while Unity keeps changes until PlayerPrefs.Save or
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}

		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var parts = line.Split('=');
				if (parts.Length == 2 && int.TryParse(parts[1].Trim(), out int v)) values[parts[0].Trim()] = v;
			}
		}
	}
}
