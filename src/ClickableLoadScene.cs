/*
 * Button that logs a click under its object name, plays the click sound, and asks the
 * RootSceneScript on the object named rootScene to load the scene named in levelToLoad.
 */
using UnityEngine;

public class ClickableLoadScene : ClickableObject {
	
	public string levelToLoad;
	
	public override void Select() {
		Tracker.LogEvent("Click", "name", name);
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		GameObject rootSceneObj = GameObject.Find("rootScene");
		RootSceneScript rootSceneScript = rootSceneObj.GetComponent<RootSceneScript>();
		rootSceneScript.LoadNewLevel(levelToLoad, true);
	}
}
