/*
 * Button that loads the world before the current one and saves it as the last selected world,
 * after playing the click sound.
 */
using UnityEngine;

public class ClickableButtonPrevWorld : ClickableObject
{
	public override void Select () {
	GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
		soundPlayer.PlayButtonClickSound ();
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
        // Uses the world number the root scene reports at the moment of the click.
        int prevWorld = rootScript.GetCurrentWorldNum() - 1;
        rootScript.LoadNewLevel("world" + prevWorld, true);
        PersistentData.SetLastSelectedWorld("world" + prevWorld);
	}
}
