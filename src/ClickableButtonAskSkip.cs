/*
 * Button that spawns the skip-level popup from a prefab and fades it in.
 */
using UnityEngine;

public class ClickableButtonAskSkip : ClickableButton {

	public GameObject skipLevelPopupPrefab;
	
	public override void DoSelectAction () {
		GameObject skipPopUp = (GameObject) Instantiate(skipLevelPopupPrefab);
		PopupController popUp = skipPopUp.GetComponent<PopupController>();
		// Set before FadeIn, so the fade starts with the setting already applied.
		popUp.PauseGame = false;
		popUp.FadeIn ();
	}
	
}
