/*
 * Base button that plays the click sound and then calls the DoSelectAction hook that subclasses
 * override, but only after Enable has been called.
 */
using UnityEngine;

public class ClickableButton : ClickableObject
{
	/// <summary>
	/// Defaults to false, so a new button ignores Select until Enable is called.
	/// </summary>
	private bool isEnabled;
	
	public virtual void DoSelectAction () {
	}
	
	public override void Select () {
		if(isEnabled) {
			// The sound manager is looked up by object name on every click.
			GameObject soundManager = GameObject.Find("soundManager");
			SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
			if(soundPlayer == null)
				Debug.LogError("No sound manager found...");
			soundPlayer.PlayButtonClickSound ();
			DoSelectAction();
		}
		
	}
	
	public void Disable () {
		isEnabled = false;
	}
	
	public void Enable () {
		isEnabled = true;
	}
	
}
