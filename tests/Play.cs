// Test helper: starts the example host afresh and types its commands, as a player would.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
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

	/// <summary>Starts with that world and level open, and plays into the level through the menus.</summary>
	public static void ToLevel(int world, int level, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		Host.Start(platform);
		PlayerPrefs.SetInt("levelProgress100", world);
		PlayerPrefs.SetInt("levelProgress" + world, level);
		Do("wait 1.5", "click world" + world, "wait 2", "click level" + world + "_" + level, "wait 2");
	}

	/// <summary>Plays world 0's last level in the demo and goes on to the buy screen it leads to.</summary>
	public static void ToBuyScreen(RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		ToLevel(0, 15, platform);
		Do("click " + At(0, 10), "wait 3", "click popupNextLevel", "wait 2");
	}

	/// <summary>The screen point of a world point while the camera is at rest (600 x 900 pixels, 54 units high).</summary>
	public static string At(float x, float y)
	{
		return (300 + x * 900 / 54f).ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
			+ (450 + y * 900 / 54f).ToString(System.Globalization.CultureInfo.InvariantCulture);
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

	static int FreePort()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Plays with the replacement server on a free loopback port, the proxy pointed at it.</summary>
	public static void WithServer(Action<ReplacementServer> play)
	{
		int port = FreePort();
		ReplacementServer server = new ReplacementServer(port);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		try { play(server); }
		finally { server.Stop(); }
	}

	/// <summary>Points the proxy at a loopback port where nothing listens.</summary>
	public static void NoServer() { HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + FreePort()); }

	/// <summary>Plays with a server that answers every request with text that is neither JSON nor a licence reply.</summary>
	public static void WithGarbage(Action play)
	{
		int port = FreePort();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
				byte[] body = Encoding.UTF8.GetBytes("nonsense");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		try { play(); }
		finally { listener.Close(); }
	}
}
