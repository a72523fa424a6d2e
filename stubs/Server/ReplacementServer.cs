// Stand-in for the studio's web servers (the house ad, the licence check and the click counter): an
// HttpListener that takes proxy-form requests for any host. The licence check always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ReplacementServer
{
	public const string Refusal = "This code is not valid.";
	readonly HttpListener listener = new HttpListener();
	readonly string folder = AppContext.BaseDirectory;

	/// <summary>The clicks counted, as "click=NAME" queries, in order.</summary>
	public readonly List<string> Clicks = new List<string>();

	public ReplacementServer(int port)
	{
		listener.Prefixes.Add("http://+:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string code = context.Request.QueryString["code"];
		byte[] body;
		if (path.EndsWith("/banner.php")) body = File.ReadAllBytes(Path.Combine(folder, "ad.json"));
		else if (path.EndsWith("/icon.png")) body = File.ReadAllBytes(Path.Combine(folder, "icon.png"));
		else if (path.EndsWith("/license.php")) body = Encoding.UTF8.GetBytes("0;" + (string.IsNullOrEmpty(code) ? string.Empty : Refusal));
		else if (path.EndsWith("/ajax.php") && context.Request.QueryString["action"] == "click")
		{
			lock (Clicks) Clicks.Add("click=" + context.Request.QueryString["click"]);
			Console.WriteLine("click counted: " + context.Request.Url.Query);
			body = Encoding.UTF8.GetBytes("ok");
		}
		else
		{
			context.Response.StatusCode = 404;
			body = Encoding.UTF8.GetBytes("not found");
		}
		Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url + " -> " + context.Response.StatusCode);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
