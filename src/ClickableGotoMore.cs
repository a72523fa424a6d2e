/*
 * "More games" button: it logs a click event under the object's name, plays the click sound, then
 * either opens an in-game MoreGames screen or opens the web page for more games, with a platform
 * value and Game.VERSION in the query. Which path runs depends on the editor flag, the runtime
 * platform and the version type.
 */
using UnityEngine;

public class ClickableGotoMore : ClickableObject {
	
	MoreGames moreGames;
	
	void Start() {
		if (Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI) {
			Destroy(gameObject);
			return;
		}
	}
	
	public override void Select() {
		Tracker.LogEvent("Click", "name", name);
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// The in-game screen is used only on a device under NOOK or KINDLE, and that path returns
		// before Tracker.Click, so no "more" click is recorded. In the editor these two types fall
		// through to the platform checks.
		if (!Application.isEditor) {
			if (Game.VERSION_TYPE == Game.VersionType.NOOK || Game.VERSION_TYPE == Game.VersionType.KINDLE) {
				MoreGames moreGames = new MoreGames();
				moreGames.Init();
				
				return;
			}
		}
		
		// On iPhone the version type is not consulted; every build gets the ios page variant.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Tracker.Click("more");
			Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=ios&version=" + Game.VERSION);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			// On Android the query's platform value follows the distribution version type, and
			// FULL, DEMO and POCKETCHANGE share the plain android variant.
			if (Game.VERSION_TYPE == Game.VersionType.FULL
					|| Game.VERSION_TYPE == Game.VersionType.DEMO
					|| Game.VERSION_TYPE == Game.VersionType.POCKETCHANGE) {
					Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=android&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.HOTEL) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=hotel&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.FULL_MOBILE_STREAMS) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=mobilestreams&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.FULL_MOBIROO) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=mobiroo&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.DEMO_MEEP
					|| Game.VERSION_TYPE == Game.VersionType.FULL_MEEP) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=meep&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.DEMO_UBINURI
					|| Game.VERSION_TYPE == Game.VersionType.FULL_UBINURI) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=ubinuri&version=" + Game.VERSION);
			}
			else if (Game.VERSION_TYPE == Game.VersionType.DEMO_SAMSUNGAPPS
					|| Game.VERSION_TYPE == Game.VersionType.FULL_SAMSUNGAPPS) {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=samsung&version=" + Game.VERSION);
			}
			else {
				Tracker.Click("more");
				Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=other&version=" + Game.VERSION);
			}
		}
		else {
			Tracker.Click("more");
			Application.OpenURL("http://www.studio.example/neonzone/?page=More&platform=other&version=" + Game.VERSION);
		}
	}
}
