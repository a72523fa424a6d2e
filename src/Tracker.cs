/*
 * Static analytics wrapper: StartSession and the logging calls mark it initialised on first use,
 * while EndSession does nothing until then. Click also sends a GET request with platform, game
 * version and button name, keeps only the latest request in www, and logs the same click as an
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tracker 
{
	static WWW www = null;

	static bool isInitialized = false;
	static FlurryAgent flurry = new FlurryAgent();

	public static void Initialize()
	{
		isInitialized = true;
	}
	
	public static void StartSession()
	{
		if(!isInitialized) {
			Initialize();
		}
		
		flurry.onStartSession(Game.FLURRY_KEY);
	}
	
	public static void EndSession()
	{
		if(!isInitialized) {
			return;
		}
	
		flurry.onEndSession();
	}
	
	public static void LogEvent(string theEvent, string parameter, string value)
	{
		if(!isInitialized) {
			Initialize();
		}
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// Each event carries one key-value pair in a dictionary built fresh for the call.
		parameters.Add(parameter, value);
		flurry.logEvent(theEvent, parameters);
	}
	
	public static void LogEvent(string theEvent)
	{
		if(!isInitialized) {
			Initialize();
		}
	
		flurry.logEvent(theEvent);
	}
	
	public static void Click(string buttonName)
	{
		if(!isInitialized) {
			Initialize();
		}

		string platform = "other";
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			platform = "ios";
		} else if(Application.platform == RuntimePlatform.Android) {
			platform = "android";
		}
		
		www = new WWW("http://www.lorvario.example/neonzone/api/ajax.php?action=click&platform=" + platform + "&version=" + Game.VERSION + "&click=" + buttonName);
		
		LogEvent("Click", "name", buttonName);
	}
}
