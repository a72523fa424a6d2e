/*
 * Fetches a banner description from a web endpoint, downloads its icon, and tells listeners when
 * the banner is due to be shown. Start launches two coroutines: one requests the banner every
 * fifteen minutes, and the other checks every two seconds whether the loaded banner should raise
 * ShowAdEvent. Both share currentAd: RequestAd replaces it, RequestIcon fills in its texture or
 * clears it, and the trigger waits until the texture is there. The stored id, show count and
 * last-shown time live in PlayerPrefs, and RegisterAdShown updates the last two once a listener
 * has displayed the banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

public class AdController : MonoBehaviour {
	/// <summary>
	/// One banner as read from the JSON reply; frequency is the minimum number of seconds between
	/// showings and numTimes is the show limit for one id.
	/// </summary>
	protected class Ad {
		public int id;
		public string title;
		public string description;
		public string iconURL;
		public Texture icon;
		public string link;
		/// <summary>
		/// Default of 3600 seconds, so at most one showing per hour unless the reply gives another
		/// value.
		/// </summary>
		public int frequency = 3600;
		public int numTimes = 100;
	}

	protected const string baseurl = "http://samplestudio.example/neonzone/api/banner.php";
	/// <summary>
	/// Null until a reply parses, and set back to null when parsing or the icon download fails.
	/// </summary>
	protected Ad currentAd;
	
	/// <summary>
	/// Raised with id, title, description and link; it keeps firing every two seconds while the
	/// banner stays due, so subscribers must filter repeats themselves.
	/// </summary>
	public Action<int,string,string,string> ShowAdEvent;
	
	// Use this for initialization
	void Start () {
		if(!Game.SHOW_AD) {
			Destroy(gameObject);
			return;
		}
		// Storing a fixed past time on every launch makes SecondsSinceLastAd huge, so a loaded
		// banner is due at once.
		PlayerPrefs.SetString("AdController.lastMessageShownDate", "01/01/1976");
		CheckMessage();
		
		StartCoroutine(TriggerRoutine());
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// True only while the last showing is less than frequency seconds old; after Start resets the
	/// stored time, this stays false until RegisterAdShown runs.
	/// </summary>
	public bool HasShownAd () {
		return currentAd != null && SecondsSinceLastAd() < currentAd.frequency;
	}
	
	public Texture GetCurrentTexture () {
		if(currentAd != null) {
			return currentAd.icon;
		}
		return null;
	}
	
	public string GetCurrentLink () {
		if(currentAd != null) {
			return currentAd.link;
		}
		return String.Empty;
	}
	
	IEnumerator TriggerRoutine() {
		while(true) {
			// Checking icon as well as currentAd holds the event back while RequestIcon is still
			// downloading the texture for a freshly parsed banner.
			if(currentAd != null && currentAd.icon != null && SecondsSinceLastAd() > currentAd.frequency && ShowAdEvent != null) {
				// A banner is shown either when its id differs from the stored one or when its
				// stored show count is still under numTimes.
				if(currentAd.id != PlayerPrefs.GetInt("AdController.messageID") || PlayerPrefs.GetInt("AdController.messageShowCount") < currentAd.numTimes) {
					if(ShowAdEvent != null) {
						ShowAdEvent(currentAd.id, currentAd.title, currentAd.description, currentAd.link);
					}
				}
			}
			yield return new WaitForSeconds (2f);
		}
	}
	
	/// <summary>
	/// The stored string is written with DateTime.Now.ToString and read with DateTime.Parse, both
	/// in the current culture; the result can be negative if the clock goes back.
	/// </summary>
	protected float SecondsSinceLastAd () {
		DateTime lastDate = DateTime.Parse(PlayerPrefs.GetString("AdController.lastMessageShownDate"));
		TimeSpan ts = DateTime.Now - lastDate;
		float timespan = (float)ts.TotalSeconds;
		return timespan;
	}
	
	void CheckMessage () {
		
		string platformid = string.Empty;
		// Platforms not listed leave the id empty, and the request is still sent.
		switch(Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				platformid = "ios";
				break;
			case RuntimePlatform.Android:
				platformid = "android";
				break;
			case RuntimePlatform.FlashPlayer:
				platformid = "flash";
				break;
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				platformid = "windows";
				break;
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.OSXPlayer:
				platformid = "osx";
				break;
		}
		
		// Only the language value goes through EscapeURL; the platform, bundle id and version are
		// appended as they are.
		string urlvars = "?language=" + WWW.EscapeURL(Application.systemLanguage.ToString()) +
						"&platform=" + platformid +
						"&bundleid=" + Game.BUNDLE_ID +
						"&version=" + Game.VERSION;
		
		
		
		StartCoroutine(StartAdRoutine(baseurl + urlvars));
	}
	
	IEnumerator StartAdRoutine (string url) {
		while(true) {
			// A null currentAd (nothing loaded yet, or a failed load) always triggers a new
			// request.
			if(currentAd == null || currentAd.numTimes >= PlayerPrefs.GetInt("AdController.messageShowCount") ) {
				StartCoroutine(RequestAd(url));
			}
			
			// 15 * 60 = 900 seconds between requests.
			yield return new WaitForSeconds(15 * 60);
		}
		
	}
	
	IEnumerator RequestAd (string url) {
		WWW request = new WWW(url);
		yield return request;
		if(request.error == null) {
			// The cast expects a JSON object at the top level; a top-level array or number would
			// throw here, outside the try block.
			Dictionary<string,object> ad = (Dictionary<string,object>)Json.Deserialize(request.text);
			if(ad != null) {
				// The new Ad replaces the old one before its fields are read, so during a failed
				// parse the old banner is lost and the catch leaves null.
				currentAd = new Ad();
				// A missing key throws KeyNotFoundException and a non-string title, link,
				// description or icon throws InvalidCastException; both land in the catch.
				try {
					currentAd.iconURL = (string)ad["icon"];
					currentAd.link = (string)ad["link"];
					currentAd.title = (string)ad["title"];
					currentAd.description = (string)ad["description"];
					// Concatenating with an empty string turns numbers of any JSON type into text;
					// a failed parse leaves the id 0 and the two limits at their defaults.
					int.TryParse(string.Empty + ad["id"], out currentAd.id);
					int parsed;
					if(int.TryParse(string.Empty + ad["frequency"], out parsed)) currentAd.frequency = parsed;
					if(int.TryParse(string.Empty + ad["num_times"], out parsed)) currentAd.numTimes = parsed;
					
					// A new id restarts tracking: count 0 and the stored time moved back, so the
					// new banner is due at once.
					if(currentAd.id != PlayerPrefs.GetInt("AdController.messageID")) {
						PlayerPrefs.SetInt("AdController.messageID", currentAd.id);
						PlayerPrefs.SetInt("AdController.messageShowCount", 0);
						PlayerPrefs.SetString("AdController.lastMessageShownDate", "01/01/1976");
					}
					
					// The icon is fetched only after the id bookkeeping succeeds; the trigger
					// stays idle until it arrives.
					StartCoroutine(RequestIcon(currentAd.iconURL));
				} catch (Exception e) {
					Debug.Log(e);
					currentAd = null;
				}
			} else {
				Debug.LogWarning("Failed to parse JSON string!");
			}
		} else {
			Debug.LogWarning("Failed to retrieve message from Sample Studio server!");
		}
	}
	
	IEnumerator RequestIcon (string url) {
		WWW request = new WWW(url);
		yield return request;
		if(request.error == null && currentAd != null) {
			currentAd.icon = request.texture;
		} else {
			// Clearing currentAd on a failed icon makes the next fifteen-minute poll request the
			// banner again.
			currentAd = null;
			Debug.LogWarning("Failed to retrieve icon from Sample Studio server!");
		}
	}
	
		/// <summary>
		/// Called by the listener after it shows the banner: adds one to the stored count and
		/// stamps the current time, which starts the frequency wait.
		/// </summary>
		public void RegisterAdShown () {
			PlayerPrefs.SetInt("AdController.messageShowCount", PlayerPrefs.GetInt("AdController.messageShowCount") + 1);
			PlayerPrefs.SetString("AdController.lastMessageShownDate", DateTime.Now.ToString());
		}
}
