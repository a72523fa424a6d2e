// Starts the example host: `dotnet run --project example [-- --platform Android]`, then typed commands.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		int at = Array.IndexOf(args, "--platform");
		if (at >= 0 && at + 1 < args.Length) platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[at + 1]);
		Host.Start(platform);
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Host.Command(line)) break;
		}
	}
}
