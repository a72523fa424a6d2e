/*
 * Buy button for the full game: in Start it removes itself under three version types, or when the
 * object named purchaseController has no PurchaseController, and otherwise asks that controller to
 * try an automatic unlock; selecting it plays the click sound, records a "buy" click and starts
 * the purchase.
 */
using UnityEngine;

public class ClickableBuyGame : ClickableObject {
	
	protected PurchaseController purchaseController;
	
	void Start() {
		if (Game.VERSION_TYPE == Game.VersionType.FULL_MOBILE_STREAMS
			|| Game.VERSION_TYPE == Game.VersionType.HOTEL
			|| Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI) {
			Destroy(gameObject);
			return;
		}
		GameObject pc = GameObject.Find("purchaseController");
		// If no object named purchaseController exists, the button stays and the field remains
		// null.
		if (pc != null) {
			purchaseController = pc.GetComponent<PurchaseController>();
			if (purchaseController == null) {
				Destroy(this.gameObject);
				return;
			}
			purchaseController.TryAutoUnlock();
			
		}
	}
	
	public override void Select() {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		Tracker.Click("buy");
		purchaseController.PurchaseFullGame();
	}
}
