/*
 * In Awake, registers this scene's world number and its initially unlocked level count with the
 * root scene; the main menu counts as world 100, and a name such as world3 yields 3 from its sixth
 * character.
 */
using UnityEngine;

public class WorldScript : MonoBehaviour {
	
	public int initialUnlockedLevels;
	// Use this for initialization
		void Awake () {
		GameObject rootScene = GameObject.Find ("rootScene");
		RootSceneScript script = rootScene.GetComponent<RootSceneScript> ();
		script.SetCurWorldInitialUnlockedLevels(initialUnlockedLevels);
		if(name == "mainMenu") {
			script.SetCurrentWorldNum(100);
			PersistentData.SetInitialLevelsCompleted(100, initialUnlockedLevels);
		} else if(name != "helpScene" && name != "buyGameScene") {
			script.SetCurrentWorldNum(int.Parse(name.Substring(5, 1)));
			PersistentData.SetInitialLevelsCompleted(int.Parse(name.Substring(5, 1)), initialUnlockedLevels);			
		}
	}
}
