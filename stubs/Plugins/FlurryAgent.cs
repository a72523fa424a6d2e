// Stand-in for the Flurry analytics plug-in; the service is not rebuilt: each call prints a line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAgent
{
	public void onStartSession(string apiKey) { Engine.Print("Flurry: start session " + apiKey); }
	public void onEndSession() { Engine.Print("Flurry: end session"); }
	public void logEvent(string eventName) { Engine.Print("Flurry: event " + eventName); }

	public void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Engine.Print("Flurry: event " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
