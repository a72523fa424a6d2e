/*
 * Button that plays the click sound and loads the main menu; the Escape key does the same, either
 * on Android or in the Windows editor.
 */
using UnityEngine;

public class ClickableButtonBackToMainMenu : ClickableObject
{
	public override void Select () {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
		soundPlayer.PlayButtonClickSound ();
		
		GameObject rootScene = GameObject.Find("rootScene");
        RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
        rootScript.LoadNewLevel("mainMenu", true);
	}
	
	private void Update () {
		// On Android the back button arrives as KeyCode.Escape; in the Windows editor the check
		// lets the keyboard test it.
		if( (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetKeyDown(KeyCode.Escape) ) {
			Select();
		}
	}
}
