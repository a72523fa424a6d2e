/*
 * Shows a warning after the device has lain flat for 3.5 seconds. When it appears, it pauses the
 * game and fades in, passing the same alpha to the scene's fade controller, and it reveals its
 * grandchild objects once opaque. FadeOut, called from outside, fades it back out; at the end it
 * unpauses the game, counts the showing and destroys the object, so after three completed showings
 * Start removes it at once.
 */
using UnityEngine;

public class WarningTextController : MonoBehaviour {

	private static float minFadingTransparency;

	private Color curColor;
	static float maxCountDown = 3.5f;
	private float countDown = maxCountDown;
	private State state = State.hidden;
	private int maxTimesShown = 3;
	float i;
	private float orientationTresholdZ = 0.95f;
	private float deviceOrientationZ = 0f;

	/// <summary>
	/// Taken from RootSceneScript in Start; each alpha change below is passed to it, offset by
	/// minFadingTransparency.
	/// </summary>
	private FadeController fadeController;
	
	// Use this for initialization
	void Start () {

		if (PersistentData.GetWarningShownCount() >= maxTimesShown) {
			Destroy(gameObject);
		}


		deviceOrientationZ = 0f;
		curColor = renderer.material.color;
		renderer.enabled = false;
		hideChildren();

		// Find fade controller
		GameObject rootScene = GameObject.Find ("rootScene");
		RootSceneScript script = rootScene.GetComponent<RootSceneScript> ();
		fadeController = script.GetFadeController();
	}
	
	private float smoothstep(float min, float max, float input) {
		float x = (input - min) / (max - min);
		return x * x * (3 - 2 * x);
	}

	private void showChildren() {
		// GetComponentInChildren<Transform> returns this object's own transform, so the outer loop
		// walks the direct children and the inner loop their children; only those grandchildren
		// are switched.
		foreach (Transform child in GetComponentInChildren<Transform>()) {
			foreach (Transform youngling in child.GetComponentInChildren<Transform>()) {
				youngling.renderer.enabled = true;
				youngling.gameObject.active = true;
			}
		}

	}

	private void hideChildren() {
		foreach (Transform child in GetComponentInChildren<Transform>()) {
			foreach (Transform youngling in child.GetComponentInChildren<Transform>()) {
				youngling.renderer.enabled = false;
				youngling.gameObject.active = false;
			}
		}
	}
	

	// Update is called once per frame
	void Update () {

		// Filter that checks if phone is lying flat
		deviceOrientationZ = Input.acceleration.z;
		// An absolute z acceleration above 0.95 means the device is lying nearly flat, face up or
		// face down.
		if (Mathf.Abs(deviceOrientationZ) > orientationTresholdZ) {
			
			// It is flat and we are hidden
			if (state == State.hidden) {
				countDown = maxCountDown;
				state = State.countingDown;
			}
			
			// The countdown runs only while the device stays flat; tilting it pauses the count
			// without resetting it, because the reset happens only from the hidden state.
			if (state == State.countingDown) {
				countDown -= Time.deltaTime;
				if(countDown <= 0) 
				{
					state = State.fadingIn;
					i = 0;
					curColor.a = 0;
					renderer.material.color = curColor;
					renderer.enabled = true;
					fadeController.FadeManually(curColor.a-minFadingTransparency);
					PauseGameController.PauseGame();
				}
			}
		}
		
		if (state == State.fadingIn) {
			curColor.a = smoothstep(0.01f, 1f, i);
			i+=0.1f;
			if (curColor.a >= 1f) {
				curColor.a = 1f;
				state = State.visible;
				showChildren();
			}
			renderer.material.color = curColor;
			fadeController.FadeManually(curColor.a-minFadingTransparency);
		} else if (state == State.fadingOut) {
			curColor.a = smoothstep(0.01f, 1f, i);
			i-=0.25f;
			if (curColor.a <= 0.01f) {
				PersistentData.IncreaseWarningShownCount();
				Destroy(gameObject);
				fadeController.EndFademanually();
				PauseGameController.UnPauseGame();
			} else {
				renderer.material.color = curColor;			
				fadeController.FadeManually(curColor.a-minFadingTransparency);
			}
		}
	}

	public void FadeOut() {
		state = State.fadingOut;
		i = 1;
		curColor.a = 1;
		renderer.material.color = curColor;
		hideChildren();
		fadeController.FadeManually(curColor.a-minFadingTransparency);
	}
	
	private enum State
	{
		countingDown,
		fadingIn,
		fadingOut,
		visible,
		hidden
	}
}
