/*
 * Button that opens the address set in its public URL field, usually from the Inspector, after the
 * click sound; every such open is recorded as an "adIcon" click.
 */
using UnityEngine;

public class ClickableGotoURL : ClickableObject {
	
	public string URL = string.Empty;
	
	void Start() {
	}
	
	public override void Select() {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// With the URL left empty, the click sound still plays, but nothing is tracked or opened.
		if (URL == string.Empty) {
			return;
		}
		Tracker.Click("adIcon");
		Application.OpenURL(URL);
	}
}
