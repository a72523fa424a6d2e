/*
 * Button that asks the root scene script to restart the current level.
 */
using UnityEngine;

public class ClickableButtonRestart : ClickableButton
{
	/// <summary>
	/// Runs only when the base class is enabled, and after its click sound.
	/// </summary>
	public override void DoSelectAction () {
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
        rootScript.RestartLevel();
	}
}
