/*
 * Button that plays the click sound, records a "facebook" click and opens a fixed social page;
 * under SMARTPASS_UBINURI it destroys its own object in Start, so it never shows.
 */
using UnityEngine;

public class ClickableGotoFacebook : ClickableObject {
	
	void Start() {
		if (Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI) {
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
		
		Tracker.Click("facebook");
		Application.OpenURL("http://www.facebook.com/NeonZone");
	}
}
