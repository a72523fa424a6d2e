/*
 * Help-screen button that moves the parent's HelpScreenScript to its previous page.
 */
using UnityEngine;

public class ClickableButtonPrevHelpPage : ClickableObject
{
	private SoundPlayer soundPlayer;
	private HelpScreenScript helpScreen;
	
	void Start()
	{
		helpScreen = transform.parent.GetComponent<HelpScreenScript>();
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
	}
	
	public override void Select ()
	{
		// The sound is skipped while the button is hidden, but GotoPrevScreen is still called.
		if(this.renderer.enabled)
			soundPlayer.PlayButtonClickSound();
		
		helpScreen.GotoPrevScreen();
	}
}
