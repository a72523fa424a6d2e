// Test helper: starts the example host afresh and types its commands, as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Start(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		Host.Start(platform);
		Host.Frame();
	}

	/// <summary>Starts and waits until the main menu shows.</summary>
	public static void ToMainMenu(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		Start(platform);
		Do("wait 1.5");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	public static GameObject Find(string name) { return Host.Named(name); }

	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	public static bool Visible(string name) { GameObject go = Find(name); return go != null && go.renderer.enabled; }

	public static bool Logged(string line) { return Engine.Log.Any(l => l.Contains(line)); }

	public static void ClearLog() { Engine.Log.Clear(); }
}
