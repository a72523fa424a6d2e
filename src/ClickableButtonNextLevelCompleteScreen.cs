/*
 * Button that plays the click sound and tells the parent's LevelCompleteScript to show its popup
 * elements.
 */
using UnityEngine;

public class ClickableButtonNextLevelCompleteScreen : ClickableObject
{
	public override void Select ()
	{
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		soundPlayer.PlayButtonClickSound();
		
		LevelCompleteScript nextLevelScript = transform.parent.GetComponent<LevelCompleteScript>();
		nextLevelScript.ActivatePopupElements();
	}
}
