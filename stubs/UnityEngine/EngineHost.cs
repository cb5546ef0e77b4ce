// Stand-in for the engine's player loop (not an engine type): what the engine does around the scripts.
// It keeps the scene, runs the frame (Awake, Start, FixedUpdate, Update, coroutines, OnGUI, destroys,
// level load), copies prefabs, and gives the host its calls: step frames, set input and screen, read
// what GUI drew and what sound played, give the scene list and a builder per scene, keep prefabs out of
// the scene, and reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const float FixedStep = 0.02f;

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingLevel;
		internal static double time, fixedTime;
		internal static bool inFixedUpdate;
		static int frame;

		/// <summary>Unscaled seconds per frame.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Scene names by build index, for LoadLevel(int) and loadedLevel.</summary>
		public static readonly List<string> Scenes = new List<string>();
		/// <summary>Creates a scene's objects when that scene loads.</summary>
		public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
		/// <summary>What GUI drew in the last frame.</summary>
		public static readonly List<string> Drawn = new List<string>();
		/// <summary>Names of the clips played since the last reset.</summary>
		public static readonly List<string> Played = new List<string>();
		/// <summary>Exceptions thrown by messages since the last reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static void Reset()
		{
			ClearScene();
			time = fixedTime = 0;
			frame = 0;
			FrameTime = 0.02f;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.touches.Clear();
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
			Input.mousePressed = Input.mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			SetScreen(800, 480);
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevel = -1;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.DeleteAll();
			Drawn.Clear();
			Played.Clear();
			Errors.Clear();
			Scenes.Clear();
			Builders.Clear();
			Random.rng = new System.Random(1);
			GUI.matrix = Matrix4x4.identity;
			GUI.color = Color.white;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>The touches that Input reports from now on, until set again.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touches.Clear();
			Input.touches.AddRange(touches);
		}

		/// <summary>Mouse at (x, y) in pixels with y up; pressed counts for the next frame only.</summary>
		public static void SetMouse(float x, float y, bool pressed, bool held = false)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mousePressed = pressed;
			Input.mouseHeld = held;
		}

		/// <summary>The value Input.GetAxis reports for the named axis from now on, as a keyboard would give it.</summary>
		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		public static void SetButton(string name, bool down)
		{
			if (down) Input.buttons.Add(name);
			else Input.buttons.Remove(name);
		}

		/// <summary>Keeps a built object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			SetInScene(go, false);
			return go;
		}

		/// <summary>Replaces the scene with the named one at once, as the player does at launch.</summary>
		public static void Load(string name)
		{
			ClearScene();
			Application.loadedLevel = Scenes.IndexOf(name);
			Application.loadedLevelName = name;
			if (Builders.TryGetValue(name, out Action build)) build();
		}

		static void ClearScene()
		{
			foreach (var go in scene) Kill(go);
			scene.Clear();
			routines.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			Step(frames);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			frame++;
			float dt = FrameTime * Time.timeScale;
			time += dt;
			Time.deltaTime = dt;
			foreach (var b in Behaviours()) {
				if (!b.awoken) Awake(b);
				if (!b.started && Runs(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			inFixedUpdate = true;
			while (fixedTime + FixedStep <= time + 1e-5) {
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				Message("FixedUpdate");
			}
			inFixedUpdate = false;
			Time.deltaTime = dt;
			Message("Update");
			foreach (var r in routines.ToList()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && time + 1e-5 >= r.resumeAt && !Advance(r)) routines.Remove(r);
			}
			Drawn.Clear();
			Message("OnGUI");
			foreach (var o in destroyQueue.ToList()) {
				if (o is GameObject go) {
					go.transform.parent?.children.Remove(go.transform);
					SetInScene(go, false);
					Kill(go);
				}
				else if (o is Component c && !(c is Transform)) {
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroyQueue.Clear();
			Input.mousePressed = false;
			if (pendingLevel != null) Load(pendingLevel);
		}

		static List<Behaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		static void Message(string name)
		{
			foreach (var b in Behaviours())
				if (b.started && Runs(b)) Call(b, name);
		}

		internal static IEnumerable<GameObject> Live() => scene.Where(g => !g.destroyed && g.activeInHierarchy);

		internal static void Join(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			if (go.inScene != inScene) {
				go.inScene = inScene;
				if (inScene) scene.Add(go);
				else scene.Remove(go);
			}
			foreach (Transform child in go.transform.children) SetInScene(child.gameObject, inScene);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) Kill(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			if (c is Behaviour && !c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (var c in go.components.ToList()) Awake(c);
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		static MethodInfo Find(Type type, string name, bool withArgument)
		{
			for (; type != null && type != typeof(Component); type = type.BaseType) {
				var m = type.GetMethods(Any | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (withArgument ? 1 : 0));
				if (m != null) return m;
			}
			return null;
		}

		static void Call(Component c, string name) => Invoke(c, Find(c.GetType(), name, false), null);

		internal static void Send(MonoBehaviour b, string name, object value)
		{
			var m = Find(b.GetType(), name, true);
			Invoke(b, m, m?.GetParameters().Length == 1 ? new[] { value } : null);
		}

		/// <summary>As the engine: an exception goes to standard error and the frame goes on.</summary>
		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			if (m == null) return;
			try {
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e) {
				string text = c.GetType().Name + "." + m.Name + ": " + e.InnerException;
				Console.Error.WriteLine(text);
				Errors.Add(text);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r)
		{
			try {
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e) {
				Console.Error.WriteLine(e);
				Errors.Add(r.owner.GetType().Name + ": " + e);
				return false;
			}
			r.frame = frame;
			r.resumeAt = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation.normalized;
			SetInScene(copy, true);
			if (copy.activeSelf) AwakeTree(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1)) {
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		/// <summary>
		/// Copies what the engine would serialize: every field of its own components, and the public (or
		/// [SerializeField]) fields of scripts. References into the copied hierarchy point at the copies.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Component).Assembly;
				foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || !engine && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute)))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value) {
				case Object o:
					return map.TryGetValue(o, out Object copy) ? copy : o;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
					return array;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) newList.Add(Remap(item, map));
					return newList;
				default:
					return value;
			}
		}
	}
}
