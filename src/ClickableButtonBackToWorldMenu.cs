using UnityEngine;

public class ClickableButtonBackToWorldMenu : ClickableButton
{
	public override void DoSelectAction () {
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		
		// Get the level to figure out which world we need to go back to
		string currentLevel = rootScript.GetLevelName();
		string worldNum;
		// Level names starting with "free" belong to the demo world; otherwise the sixth character
		// is taken as the world digit, so names shorter than 6 characters throw.
		if(currentLevel.Substring(0, 4) == "free") {
			worldNum = "demoWorld";
		} else {
			worldNum = "world" + currentLevel.Substring(5, 1);
		}
		
        rootScript.LoadNewLevel(worldNum, true);
	}
}
