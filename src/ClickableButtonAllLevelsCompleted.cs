/*
 * Button that marks every level as completed and every star as earned, plays the click sound, and
 * loads the main menu through the root scene script.
 */
using UnityEngine;

public class ClickableButtonAllLevelsCompleted : ClickableObject
{
	public override void Select () {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
		soundPlayer.PlayButtonClickSound ();
		
        // The progress flags are set before the menu load starts.
        PersistentData.SetAllLevelsCompleted();
        PersistentData.SetAllStarsHaveBeenEarned();
        GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
        rootScript.LoadNewLevel("mainMenu", true);
	}
}
