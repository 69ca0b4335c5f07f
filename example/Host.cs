/*
 * Drives the game without a player. Start picks a scene from the arguments, builds the managers
 * that outlive scene loads, applies Object.field=value settings and runs a first frame. Execute
 * then turns each text command into simulated input, a field change or a printed description, and
 * most commands are followed by one engine frame. Find resolves object names and prefers active
 * objects, while SetField and Parse write public instance fields by reflection. The finger field
 * carries the last touch point from touch or move to release.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the engine player does around the scripts: the objects that live across scenes, the
/// inspector's settings from the command line, and the commands a player's input stands for.
/// </summary>
public static class Host
{
	static Vector2 finger;

	public static void Start(string[] args)
	{
		Scenes.Register();
		// The first argument without '=' is the scene name, and with none RCOpening starts.
		string scene = args.FirstOrDefault(a => !a.Contains("=")) ?? "RCOpening";
		Application.LoadLevel(scene);
		Engine.Build(() =>
		{
			// Each manager gets its own object named after its type and kept across loads, so Find
			// reaches it by that name, e.g. GameData.
			foreach (Type type in new[] { typeof(GameData), typeof(LevelData), typeof(MusicController), typeof(AdsManager), typeof(AnalyticsManager),
				typeof(NotificationManager), typeof(NativeNotificationListener), typeof(SocialPlatformController), typeof(IAPController) })
				UnityEngine.Object.DontDestroyOnLoad(new GameObject(type.Name).AddComponent(type));
		});
		var settings = args.Where(a => a.Contains("=")).ToList();
		// Settings whose object already exists, such as the managers above, are applied before the
		// scene loads and are taken off the list. The scene's own objects exist only after
		// LoadScene, so the rest of the settings wait until then.
		foreach (string s in settings.Where(s => Find(s.Substring(0, s.IndexOf('.'))) != null).ToList()) { Set(s); settings.Remove(s); }
		Engine.LoadScene(scene);
		foreach (string s in settings) Set(s);
		// No input reaches a scene before its first frame.
		Engine.Frame();
	}

	static void Set(string setting)
	{
		// The setting is split at the first '.' and the first '=':
		// "LevelController.gameTimeInSecond=30" gives object LevelController, field
		// gameTimeInSecond and value 30.
		int dot = setting.IndexOf('.'), eq = setting.IndexOf('=');
		GameObject go = Find(setting.Substring(0, dot));
		if (go == null) Console.WriteLine("no object " + setting.Substring(0, dot));
		else SetField(go, setting.Substring(dot + 1, eq - dot - 1), setting.Substring(eq + 1));
	}

	/// <summary>An object by name, active ones first; "name#2" is the second of that name.</summary>
	static GameObject Find(string name)
	{
		int n = 1, hash = name.LastIndexOf('#');
		// For "Star#2", name becomes Star and n becomes 2, so one match is skipped.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
		// OrderBy is stable and false sorts first, so active objects come before inactive ones and
		// each group keeps the order of Engine.Objects.
		return Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
	}

	static Vector2 Screen(Vector3 world)
	{
		Camera cam = Camera.main;
		// Gives an offset from the camera. With the camera at x 100, world x 150 becomes 50.
		// Without a main camera, the world x and y are used unchanged.
		return cam == null ? (Vector2)world : new Vector2(world.x - cam.transform.position.x, world.y - cam.transform.position.y);
	}

	/// <summary>Runs one command, then one frame; a script's exception is logged, as the engine logs it.</summary>
	public static void Execute(string line)
	{
		try { Run(line); }
		catch (Exception ex) { Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }
	}

	static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject go = null;
		if (new[] { "tap", "click", "touch", "move", "release" }.Contains(w[0])) Engine.StartPending();
		// Example: "tap Go Button" first tries "Go Button", finds it and rewrites the words to
		// tap, Go Button. Any later words then become the message and its argument.
		if (new[] { "tap", "click", "touch", "set", "show" }.Contains(w[0]))
		{
			// An object's name may hold spaces: the longest run of words that names an object.
			for (int k = w.Length - 1; k >= 1 && go == null; k--)
				if ((go = Find(string.Join(" ", w.Skip(1).Take(k)))) != null)
					w = new[] { w[0], go.name }.Concat(w.Skip(1 + k)).ToArray();
			if (go == null) { Console.WriteLine("no object " + (w.Length > 1 ? w[1] : "")); return; }
			// A player cannot press or touch what is hidden.
			if (new[] { "tap", "click", "touch" }.Contains(w[0]) && !go.activeInHierarchy) { Console.WriteLine(go.name + " is hidden"); return; }
		}
		switch (w[0])
		{
		// wait runs the engine for the given seconds itself, so no extra frame follows.
		case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
		case "tap":
			// "tap Obj Msg 3" sends Msg with the int 3, and "tap Obj Msg" sends it bare. A bare
			// tap presses the object's enabled tk2dButton and its UI Button, either one or both.
			if (w.Length > 3) go.SendMessage(w[2], int.Parse(w[3]));
			else if (w.Length > 2) go.SendMessage(w[2]);
			else
			{
				var button = go.GetComponent<tk2dButton>();
				if (button != null && button.enabled) button.targetObject.SendMessage(button.messageName);
				PressUIButton(go);
			}
			break;
		case "click":
			var item = go.GetComponent<tk2dUIItem>();
			// click reaches tk2dUIItem objects such as Go Button, which the tk2dButton path of tap
			// does not drive.
			if (item != null && item.enabled) item.SimulateClick();
			PressUIButton(go);
			break;
		// finger keeps this point for release. move takes world x and y and converts them the same
		// way.
		case "touch": finger = Screen(go.transform.position); EasyTouch.FingerDown(finger); break;
		case "move": finger = Screen(new Vector3(Num(w[1]), Num(w[2]), 0)); EasyTouch.FingerMove(finger); break;
		case "release": EasyTouch.FingerUp(finger); break;
		case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
		case "mouse": Input.HoldMouse(Screen(new Vector3(Num(w[1]), Num(w[2]), 0))); break;
		case "gui":
			// gui prints the GUI text of exactly one frame, with the press applied in that frame.
			Engine.guiPress = string.Join(" ", w.Skip(1));
			Engine.Frame();
			Console.WriteLine(string.Join("\n", Engine.guiText));
			return;
		case "notification": NativeNotificationAgent.Tap(new Dictionary<string, string> { { w[1], string.Join(" ", w.Skip(2)) } }); break;
		case "set": SetField(go, w[2], string.Join(" ", w.Skip(3))); break;
		case "show": Console.WriteLine(Describe(go)); return;
		case "quit": Engine.quitRequested = true; return;
		default: Console.WriteLine("unknown command " + w[0]); return;
		}
		// Every command that breaks out of the switch gets one frame, so scripts react before the
		// next command is read.
		Engine.Frame();
	}

	static void PressUIButton(GameObject go)
	{
		var button = go.GetComponent<UnityEngine.UI.Button>();
		if (button != null && button.enabled) button.Press();
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void SetField(GameObject go, string field, string value)
	{
		int index = -1;
		// "items[3]" writes element 3 of the array in the field items. The array is changed in
		// place, not replaced.
		if (field.EndsWith("]")) { index = int.Parse(field.Substring(field.IndexOf('[') + 1).TrimEnd(']')); field = field.Substring(0, field.IndexOf('[')); }
		foreach (Component c in go.GetComponents<Component>())
		{
			// Only the first component with a public instance field of that name takes the value.
			FieldInfo f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			// The inspector's checkbox of a behaviour.
			if (f == null && field == "enabled" && c is Behaviour b) { b.enabled = bool.Parse(value); return; }
			if (f == null) continue;
			if (index < 0) f.SetValue(c, Parse(f.FieldType, value));
			else { var arr = (Array)f.GetValue(c); arr.SetValue(Parse(arr.GetType().GetElementType(), value), index); }
			return;
		}
		Console.WriteLine("no field " + field + " on " + go.name);
	}

	static object Parse(Type type, string value)
	{
		if (type.IsEnum) return Enum.Parse(type, value);
		// Invariant culture makes "0.5" parse the same way on any locale. Enums are given by
		// member name.
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	public static string Describe(GameObject go)
	{
		var lines = new List<string> { go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " scale " + go.transform.localScale };
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is tk2dBaseSprite sprite) lines.Add("  sprite " + sprite.CurrentSprite.name + " " + sprite.color + (c is tk2dSpriteAnimator a && a.CurrentClip != null ? " clip " + a.CurrentClip.name : ""));
			else if (c is tk2dTextMesh text) lines.Add("  text \"" + text.text + "\"");
			else if (c is UnityEngine.UI.Text uiText) lines.Add("  text \"" + uiText.text + "\"");
			else if (c is Renderer r) lines.Add("  " + c.GetType().Name + (r.enabled ? " shown" : " hidden"));
			else if (c.GetType().Assembly == typeof(Host).Assembly || c.GetType().Assembly == typeof(GameData).Assembly)
			{
				lines.Add("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
				// Only fields declared outside Engine's assembly are listed, which leaves out
				// inherited engine fields.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Assembly != typeof(Engine).Assembly))
				{
					object v = f.GetValue(c);
					lines.Add("    " + f.Name + " = " + Show(v));
				}
			}
		}
		return string.Join("\n", lines);
	}

	static string Show(object v)
	{
		if (v == null) return "null";
		// A destroyed engine object compares equal to null through Unity's == overload, so it
		// prints as null.
		if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
		// Lists print item by item, and a nested array prints only its length, e.g. [3 items].
		if (v is System.Collections.IList a && !(v is string))
			return "[" + string.Join(", ", a.Cast<object>().Select(x => x is Array inner ? "[" + inner.Length + " items]" : Show(x))) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "null";
	}
}
