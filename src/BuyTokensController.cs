/*
 * A popup that, when the application gets focus back, runs the afterBuyScreen callback if one is
 * set and then hides and destroys itself.
 */
using UnityEngine;

public class BuyTokensController : PopupController {
	public delegate void SimpleCallBack ();
	public SimpleCallBack afterBuyScreen;
	
	public BuyTokensController () : base () {
		
	}

	void OnApplicationFocus( bool focus ) {
		if ( focus ) {
			if(afterBuyScreen != null) {
				afterBuyScreen();
			}
			// Runs on every focus gain, whether or not a callback was set.
			HideAndDestroy();
		}
	}

}
