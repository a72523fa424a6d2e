/*
 * Resume button that fades out the warning text object and unpauses the game; Escape does the same
 * on Android and in the Windows editor unless the root scene is fading.
 */
using UnityEngine;

public class ClickableButtonPlay : ClickableObject
{
	private SoundPlayer soundPlayer;
	private RootSceneScript rootScript;
	
	private void Start()
	{
		GameObject rootScene = GameObject.Find("rootScene");
        rootScript = rootScene.GetComponent<RootSceneScript>();
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
	}
	
	public override void Select ()
	{
		soundPlayer.PlayButtonClickSound();
		Debug.Log ("click");
		
		// find WarningTextController on GO textWarningFading
		GameObject TextWarningObject = GameObject.Find("textWarningFading");
		WarningTextController textWarning = TextWarningObject.GetComponent<WarningTextController>();

		// The fade-out is requested before unpausing.
		textWarning.FadeOut();
		
		PauseGameController.UnPauseGame();
	}
	
	private void Update () {
		// The fading check stops Escape from resuming during a scene transition.
		if( (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetKeyDown(KeyCode.Escape) && !rootScript.IsFading() ) {
			Select();
		}
	}
}
