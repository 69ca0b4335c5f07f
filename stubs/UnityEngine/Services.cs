// Stand-in for the Unity engine's services: Application, PlayerPrefs, Input, Camera, physics, renderers, GUILayout, UI text and button, device info.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name)
		{
			if (!Engine.HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			Debug.Log("LoadLevel " + name);
			loadedLevelName = Engine.SceneName(name);
			Engine.RequestLoad(name);
		}
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>The save file; set by the host. Null keeps prefs in memory only.</summary>
		public static string path;
		static Dictionary<string, JsonElement> prefs;

		static Dictionary<string, JsonElement> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				return prefs;
			}
		}
		static void Set(string key, object value) { Prefs[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int def = 0) { return Prefs.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : def; }
		public static string GetString(string key, string def = "") { return Prefs.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : def; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(Prefs)); }
		internal static void Reset() { prefs = null; }
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static bool mouse;
		public static Vector3 mousePosition;
		/// <summary>Host and tests: a key pressed and released in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		/// <summary>Host and tests: the mouse held at a screen point for the next frame.</summary>
		public static void HoldMouse(Vector3 position) { mousePosition = position; mouse = true; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse && button == 0; }
		public static bool GetMouseButtonDown(int button) { return mouse && button == 0; }
		internal static void EndFrame() { pressed.Clear(); mouse = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 384;
		public float farClipPlane = 1000;
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x + transform.position.x, p.y + transform.position.y, p.z); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Contains(float x, float y) { return false; }
		internal virtual bool Overlaps(Collider other) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		Vector3 Min { get { return transform.position - size * 0.5f; } }
		Vector3 Max { get { return transform.position + size * 0.5f; } }
		internal override bool Contains(float x, float y) { return x >= Min.x && x <= Max.x && y >= Min.y && y <= Max.y; }
		internal override bool Overlaps(Collider other)
		{
			return other is BoxCollider b && Min.x <= b.Max.x && b.Min.x <= Max.x && Min.y <= b.Max.y && b.Min.y <= Max.y;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Collider best = null;
			foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
				foreach (Collider c in go.components.OfType<Collider>())
				{
					float d = Math.Abs(c.transform.position.z - ray.origin.z);
					if (c.enabled && !c.destroyed && d <= distance && c.Contains(ray.origin.x, ray.origin.y)
						&& (best == null || d < Math.Abs(best.transform.position.z - ray.origin.z))) best = c;
				}
			hit.collider = best;
			return best != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public Vector3[] positions = new Vector3[0];
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public static class GUILayout
	{
		public static void Space(float pixels) { }
		public static void Label(string text) { Engine.guiText.Add(text); }
		public static bool Button(string text) { Engine.guiText.Add("[" + text + "]"); return Engine.guiPress == text; }
	}

	public enum DeviceType { Desktop }
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device-id"; } }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	/// <summary>Device bridge: calls are printed, not made.</summary>
	public class AndroidJavaObject
	{
		protected string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void CallStatic(string method, params object[] args) { Debug.Log("[Android] " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(className + "." + field); }
		public override string ToString() { return className; }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	/// <summary>A UI button: a click makes the one call the inspector stored, a method taking an int on the target.</summary>
	public class Button : MonoBehaviour
	{
		public MonoBehaviour target;
		public string methodName = "";
		public int intArgument;

		public void Press() { Engine.Call(target, methodName, new object[] { intArgument }); }
	}
}

namespace UnityEngine.iOS
{
	public static class NotificationServices { }
	public enum NotificationType { }
	public class LocalNotification { }
	public class RemoteNotification { }
}

namespace UnityEngine.SocialPlatforms
{
	static class SocialPlatformsNamespace { }
}
