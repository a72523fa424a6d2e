/*
 * Button that returns from a level-complete screen to the world menu of the current level, and
 * responds to Escape on Android and in the Windows editor.
 */
using UnityEngine;

public class ClickableButtonBackToWorldMenuForLevelComplete : ClickableButton
{
	public override void DoSelectAction () {
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		
		// Get the level to figure out which world we need to go back to
		string currentLevel = rootScript.GetLevelName();
		string worldNum;
		// Names need at least six characters; any name starting with free goes to demoWorld.
		if(currentLevel.Substring(0, 4) == "free") {
			worldNum = "demoWorld";
		} else {
			// Reads only the character at index 5, so for example level3_7 gives world3, and world
			// numbers must be single digits.
			worldNum = "world" + currentLevel.Substring(5, 1);
		}
		
        rootScript.LoadNewLevel(worldNum, true);
	}
	
	private void Update () {
		if( (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetKeyDown(KeyCode.Escape) ) {
			Select();
		}
	}
}
