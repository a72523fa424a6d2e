/*
 * Sound on/off toggle that also keeps itself pinned to the top-right corner of the main
 * orthographic camera. Select flips the global listener volume, shows a notification, swaps the
 * texture, and plays the click sound.
 */
using UnityEngine;

public class ClickableButtonAudio : ClickableObject {
	private const float BORDER_SPACING = 2;
	
	public Texture onTexture;
	public Texture offTexture;
	
	public void Start () {
		SetTexture();
	}
	
	public override void Select ()
	{
		// The events are logged before the volume changes.
		Tracker.LogEvent("Switch sound");
		Tracker.LogEvent("Click", "name", name);
		
		// Only exactly zero counts as off; any other volume is switched to 0.
		if(AudioListener.volume == 0) {
			AudioListener.volume = 1;
			Notification.Notify(Translate.TranslateString("Sound on"), 2, true);
		} else {
			AudioListener.volume = 0;
			Notification.Notify(Translate.TranslateString("Sound off"), 2, true);
		}
		
		SetTexture();
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
		soundPlayer.PlayButtonClickSound ();
	}
	
	public void Update () {
		// orthographicSize is half the view height, so this is half the width; for example size 10
		// and aspect 1.5 give 15.
		float screenWidth = Camera.main.orthographicSize * Camera.main.aspect;
		// Example: camera at x 0, half-width 15, extents.x 1 and spacing 2 give x = 15 - 1 - 2 =
		// 12.
		transform.position = new Vector3(
			screenWidth + Camera.main.transform.position.x - renderer.bounds.extents.x - BORDER_SPACING,
			Camera.main.transform.position.y + Camera.main.orthographicSize - renderer.bounds.extents.y - BORDER_SPACING,
			transform.position.z
		);
	}
	
	private void SetTexture () {
		if(AudioListener.volume != 0) {
			renderer.material.mainTexture = onTexture;
		} else {
			renderer.material.mainTexture = offTexture;
		}
	}
}
