/*
 * Button that plays the click sound, records a "twitter" click and opens a fixed social page;
 * under POCKETCHANGE or SMARTPASS_UBINURI it destroys its own object in Start, so it never shows.
 */
using UnityEngine;

public class ClickableGotoTwitter : ClickableObject {
	
	void Start() {
		if (Game.VERSION_TYPE == Game.VersionType.POCKETCHANGE
			|| Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI) {
			Destroy(gameObject);
			return;
		}
	}
	
	public override void Select() {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		Tracker.Click("twitter");
		Application.OpenURL("http://twitter.com/example_studio");
	}
}
