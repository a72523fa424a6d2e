// The example host: it does the engine's part (registers the scenes, opens rootScene, runs frames) and plays
// the game from typed commands. See the README for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>A fresh start of the player on that platform, opening rootScene as the engine opens the first scene.</summary>
	public static void Start(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		Engine.Reset();
		Application.platform = platform;
		if (IsDevice()) Input.acceleration = new Vector3(0, -1, 0);
		Scenes.Register();
		string language = Path.Combine(AppContext.BaseDirectory, "Resources", "Language.txt");
		Engine.RegisterResource("Language", new TextAsset(File.ReadAllText(language)));
		Application.LoadLevel("rootScene");
	}

	static bool IsDevice()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	/// <summary>The methods the clips' events would call; the stand-in keeps no clip events.</summary>
	static readonly Dictionary<Type, string[]> ClipEvents = new Dictionary<Type, string[]> {
		{ typeof(AdPopup), new[] { "DetatchIcon" } },
		{ typeof(WorldSelectScript), new[] { "PlayParticles", "PlaySound" } }
	};

	/// <summary>One frame; where a clip's event would call a method, it is called here at the clip's end.</summary>
	public static void Frame()
	{
		List<Component> playing = Engine.ActiveObjects()
			.SelectMany(go => ClipEvents.Keys.Select(type => go.GetComponent(type)))
			.Where(c => c != null && c.animation != null && c.animation.isPlaying).ToList();
		Engine.Frame();
		foreach (Component c in playing)
			if (c && !c.animation.isPlaying)
				foreach (string method in ClipEvents[c.GetType()]) Engine.Call(c, method);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one typed command; false once the run should end.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "click":
			if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				Press(new Vector3(x, Number(words[2]), 0));
			else
				Click(rest);
			break;
		case "mouse": Input.SetAxis("Mouse X", Number(rest)); Frame(); break;
		case "scroll": Input.SetAxis("Mouse ScrollWheel", Number(rest)); Frame(); break;
		case "tilt": Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); Frame(); break;
		case "key":
			if (rest != "escape") { Console.WriteLine("unknown key " + rest); break; }
			Input.PressKey(KeyCode.Escape);
			Frame();
			break;
		case "type":
			if (TouchScreenKeyboard.current == null) { Console.WriteLine("no keyboard is open"); break; }
			TouchScreenKeyboard.current.text = rest;
			TouchScreenKeyboard.current.done = true;
			Frame();
			break;
		case "focus": Engine.Broadcast("OnApplicationFocus", rest == "on"); Frame(); break;
		case "pause": Engine.Broadcast("OnApplicationPause", rest == "on"); Frame(); break;
		case "wait": Wait(Number(rest)); break;
		case "show": Console.Write(Show()); break;
		case "quit": Engine.Broadcast("OnApplicationQuit"); return false;
		default: Console.WriteLine("unknown command " + words[0]); break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>The active object of that name, or of that path ("menu/buy").</summary>
	public static GameObject Named(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found != null || !name.Contains("/")) return found;
		return Engine.ActiveObjects().FirstOrDefault(go => ("/" + PathOf(go)).EndsWith("/" + name));
	}

	public static void Click(string name)
	{
		GameObject target = Named(name);
		if (target == null) { Console.WriteLine("no object " + name); return; }
		Press(Camera.main.WorldToScreenPoint(target.transform.position));
	}

	/// <summary>A mouse press on desktop platforms, a touch on devices, for one frame.</summary>
	public static void Press(Vector3 screenPoint)
	{
		if (IsDevice())
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = screenPoint } };
		else
			Input.PressMouse(screenPoint);
		Frame();
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>The screen as text: each visible object on screen with its screen point, text and art.</summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.ActiveObjects())
		{
			Renderer r = go.renderer;
			if (r == null || !r.enabled) continue;
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
			screen.Append("  " + PathOf(go) + " (" + (int)p.x + "," + (int)p.y + ")");
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null) screen.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
			if (r.material != null)
			{
				screen.Append(" material=" + r.material.name);
				if (r.material.mainTexture != null) screen.Append(" texture=" + r.material.mainTexture.name);
			}
			screen.AppendLine();
		}
		return screen.ToString();
	}
}
