// Stand-in for the engine's runtime services (UnityEngine: Time, Input, Touch, Screen, Application,
// PlayerPrefs, Debug, Gizmos, GUI, GUIUtility and their enums), written from what the game's scripts
// call. Input, screen size and the scene list come from the host (EngineHost); GUI and sound are
// recorded for the host to read, nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>The fixed step's time inside FixedUpdate, else the frame's.</summary>
		public static float time => (float)(EngineHost.inFixedUpdate ? EngineHost.fixedTime : EngineHost.time);
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { UpArrow = 273 }

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mousePressed, mouseHeld;

		public static bool multiTouchEnabled { get; set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mousePressed);
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool runInBackground { get; set; }
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>Loads the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;

		public static void LoadLevel(int index) => EngineHost.pendingLevel = EngineHost.Scenes[index];
	}

	/// <summary>Keeps the values in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum ScaleMode { ScaleToFit }

	/// <summary>Records what is drawn in EngineHost.Drawn; the mouse (y up) is turned into GUI space (y down).</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;

		static Vector2 Mouse => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

		public static void Label(Rect position, string text) => EngineHost.Drawn.Add("Label " + text);

		public static void DrawTexture(Rect position, Texture image) =>
			EngineHost.Drawn.Add("Texture " + image?.name + " alpha " + color.a.ToString("0.00"));

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);

		/// <summary>True when this frame's mouse press lies in the rect.</summary>
		public static bool Button(Rect position, string text)
		{
			EngineHost.Drawn.Add("Button " + text);
			return Input.GetMouseButtonDown(0) && position.Contains(Mouse);
		}

		/// <summary>Follows the held mouse's x while it lies inside the rect.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (Input.GetMouseButton(0) && position.Contains(Mouse))
				value = leftValue + (rightValue - leftValue) * (Mouse.x - position.x) / position.width;
			EngineHost.Drawn.Add("Slider " + value);
			return value;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float a = angle * Mathf.Deg2Rad, c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			var turn = new Matrix4x4 {
				m00 = c, m01 = -s, m03 = pivotPoint.x - c * pivotPoint.x + s * pivotPoint.y,
				m10 = s, m11 = c, m13 = pivotPoint.y - s * pivotPoint.x - c * pivotPoint.y,
			};
			GUI.matrix = turn * GUI.matrix;
		}
	}
}
