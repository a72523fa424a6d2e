/*
 * Button that asks the game engine for the next level's name and loads it, first saving the level
 * number as the last selected level.
 */
using UnityEngine;
using System;

public class ClickableButtonNextLevel : ClickableButton
{
	public override void DoSelectAction () {
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		
		GameObject gameEngine = GameObject.Find("gameEngine");
		GameEngine engineScript = gameEngine.GetComponent<GameEngine>();
		
		string nextLevelName = engineScript.NextLevel();
		// Only names starting with level are saved; other names are loaded without touching the
		// saved selection.
		if(nextLevelName.StartsWith("level")) {
			// Takes the text after the first underscore, so level2_5 gives 5; text that is not a
			// number makes int.Parse throw.
			int currentLevel = int.Parse(nextLevelName.Substring(nextLevelName.IndexOf("_") + 1));
			PersistentData.SetLastSelectedLevel(currentLevel);
		}
		
		rootScript.LoadNewLevel(nextLevelName, true);
	}
}
