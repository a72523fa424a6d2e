/*
 * A tappable field that opens the on-screen keyboard and, once input is finished on iOS or
 * Android, shows the text in its TextMesh and passes any non-empty entry to
 * PurchaseController.CheckPromoCode.
 */
using UnityEngine;

public class TextField : ClickableObject 
{
	protected TouchScreenKeyboard touchScreenKeyboard;
	protected int charLimit = 16;
	protected string inputString = string.Empty;

	private void Start () {
	
	}

	private void Update () {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			if(touchScreenKeyboard != null && touchScreenKeyboard.done) {
				inputString = touchScreenKeyboard.text;
				GetComponent<TextMesh>().text = inputString;
				
				//Check code
				if(inputString != string.Empty) {
					GameObject purchaseController = GameObject.Find("purchaseController");
					if(purchaseController != null) {
						PurchaseController purchaseControllerScript = purchaseController.GetComponent<PurchaseController>();
						if(purchaseControllerScript != null) {
							purchaseControllerScript.CheckPromoCode(inputString);
						}
					}
				}
				
				// Clearing the reference means each finished keyboard is handled once; Select
				// opens a new one.
				touchScreenKeyboard = null;
			}
		}
	}

	public override void Select()
	{
		Tracker.LogEvent("Click", "name", name);
	
		GameObject gameObject = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = gameObject.GetComponent<SoundPlayer>();
		if(soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// The current text is passed as both initial text and placeholder, so reopening shows the
		// last entry.
		touchScreenKeyboard = TouchScreenKeyboard.Open(inputString, TouchScreenKeyboardType.Default, false, false, false, false, inputString);
	}
}
