// Starts the replacement server: dotnet run --project stubs/Server -- PORT
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		new ReplacementServer(port).Start();
		Console.WriteLine("Replacement server on port " + port + " (point http_proxy at http://127.0.0.1:" + port + ")");
		Thread.Sleep(Timeout.Infinite);
	}
}
