/*
 * Button that loads the next world. It removes itself at Start when that world is locked or when
 * the purchase controller reports nothing purchased.
 */
using UnityEngine;

public class ClickableButtonNextWorld : ClickableObject
{
	private int nextWorld;
	private RootSceneScript rootScript;
	
	private void Start () {
		GameObject rootScene = GameObject.Find("rootScene");
        rootScript = rootScene.GetComponent<RootSceneScript>();
		// Fixed once at Start; Select reuses the same number for the load and the saved selection.
		nextWorld = rootScript.GetCurrentWorldNum() + 1;
		
		// check if the next world is unlocked
		if(!PersistentData.IsWorldUnlocked(nextWorld)) {
			Destroy(this.gameObject);
			// Destroy takes effect only at the end of the frame, so the return keeps the purchase
			// check from running on a button that is already going.
			return;
		}
		
		GameObject purchaseControllerObject = GameObject.Find("purchaseController");
        PurchaseController purchaseController = purchaseControllerObject.GetComponent<PurchaseController>();
		if(!purchaseController.IsPurchased()) {
			Destroy(this.gameObject);
		}
	}
	
	public override void Select () {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if(soundPlayer == null)
			Debug.LogError("No sound manager found...");
		soundPlayer.PlayButtonClickSound ();
		rootScript.LoadNewLevel("world" + nextWorld, true);
		// The saved selection is written after the load is requested.
		PersistentData.SetLastSelectedWorld("world" + nextWorld);
	}
}
