/*
 * Pause/resume toggle for a level: it switches the global pause state, shows or hides the parent's
 * in-game menu, and swaps between two icon textures. Escape on Android or in the Windows editor
 * does the same unless the root scene is fading.
 */
using UnityEngine;

public class ClickableButtonPause : ClickableObject
{
	/// <summary>
	/// Enum values index icons: 0 is pause and 1 is play, so the array needs at least two textures.
	/// </summary>
	private enum Icon { pause, play };
	
	private IngameMenuController menuController;
	private SoundPlayer soundPlayer;
	private RootSceneScript rootScript;

	public Texture[] icons;
	
	private void Start()
	{
		GameObject rootScene = GameObject.Find("rootScene");
        rootScript = rootScene.GetComponent<RootSceneScript>();
		menuController = transform.parent.GetComponent<IngameMenuController>();
		
		renderer.material.mainTexture = icons[(int) Icon.pause];
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
	}
	
	public void PauseGame()
	{
		PauseGameController.PauseGame();
		menuController.EnableMenu();
		// While paused the button shows the play icon.
		renderer.material.mainTexture = icons[(int) Icon.play];
	}
	
	public void UnPauseGame()
	{
		PauseGameController.UnPauseGame();
		menuController.DisableMenu();
		renderer.material.mainTexture = icons[(int) Icon.pause];
	}
	
	public override void Select()
	{
		soundPlayer.PlayButtonClickSound();
		// The decision comes from the global pause state, not from the icon shown, so a pause
		// started elsewhere is resumed here.
		if (PauseGameController.IsGamePaused())
		{
			UnPauseGame();
		}
		else
		{
			PauseGame();
		}
	}
	
	private void Update () {
		// Ignoring Escape during a fade keeps the toggle from firing while the scene changes.
		if( (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetKeyDown(KeyCode.Escape) && !rootScript.IsFading() ) {
			Select();
		}
	}
}
