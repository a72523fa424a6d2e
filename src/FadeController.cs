/*
 * Full-screen fade overlay driven from FixedUpdate. FadeInOut ramps alpha up, calls the callback
 * at full opacity, then ramps back down. FadeOut only ramps down. FadeManually lets the caller set
 * alpha until EndFademanually. While visible, the first child is scaled to one and at zero
 * otherwise, tracked by colliderDisabled; the object deactivates itself when the fade ends.
 */
using UnityEngine;

public class FadeController : MonoBehaviour {
	
	public delegate void FadedOut();
	
	enum State {fadingIn, fadingOut, idle, manualFading};
	
	Vector3 origColSize;
	
	float i;
	
	float colliderDisablePercentage = 0.5f;
	bool colliderDisabled = true;
	
	Color curColor = new Color(0, 0, 0, 1);
	
	FadedOut fadedOutCallback;
	
	State state = State.idle;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Unclamped: t = (input - min) / (max - min), result t²(3 - 2t). With min 0.01 and max 1,
	/// input 0.505 gives t = 0.5 and alpha 0.5.
	/// </summary>
	float smoothstep (float min, float max, float input) {
    	float t = (input-min) / (max-min);
    	return(t*t*(3-2*t));
	}
	
	void FixedUpdate() {
		if (state == State.fadingIn) {
			curColor.a = smoothstep(0.01f, 1, i);
			i += 0.025f;
			
			// On reaching full opacity, the callback runs in the same step, right after the switch
			// to fadingOut, so its work happens while the screen is fully covered.
			if (curColor.a >= 1) {
				curColor.a = 1;
				state = State.fadingOut;
				
				if (fadedOutCallback != null) {
					fadedOutCallback();
				}
			}
			
			renderer.material.color = curColor;
		}
		else if (state == State.fadingOut) {
			curColor.a = smoothstep(0.01f, 1, i);
			i -= 0.025f;
			
			// Once alpha drops below 0.5, i.e. i below 0.505, the first child is scaled to zero,
			// only once per fade.
			if (!colliderDisabled && curColor.a < colliderDisablePercentage) {
				transform.GetChild(0).localScale = new Vector3(0, 0, 0);
				colliderDisabled = true;
			}
			
			if (curColor.a <= 0.01f) {
				curColor.a = 0;
				state = State.idle;
				renderer.enabled = false;
				gameObject.active = false;
			}
			
			renderer.material.color = curColor;
		}
	}
	
	public void FadeInOut(FadedOut callbackFaded) {
		fadedOutCallback = callbackFaded;
		
		transform.GetChild(0).localScale = new Vector3(1, 1, 1);
		colliderDisabled = false;
		
		state = State.fadingIn;
		i = 0;
		curColor.a = 0;
		
		renderer.material.color = curColor;
		renderer.enabled = true;
		
		gameObject.active = true;
		
	}
	
	public void FadeOut() {
		transform.GetChild(0).localScale = new Vector3(1, 1, 1);
		colliderDisabled = false;
		
		state = State.fadingOut;
		i = 1;
		curColor.a = 1;
		
		renderer.material.color = curColor;
		renderer.enabled = true;
		
		gameObject.active = true;
	}
	
	public void FadeManually(float fadeAmount) {
		// Only an idle fader enters manual mode; during a timed fade, calls are ignored.
		if (state == State.idle) {
			state = State.manualFading;
			
			renderer.enabled = true;
			gameObject.active = true;
			
			transform.GetChild(0).localScale = new Vector3(1, 1, 1);
			colliderDisabled = false;
		}
		
		if (state == State.manualFading) {
			// fadeAmount is written straight to alpha, without smoothing or clamping.
			curColor.a = fadeAmount;
			renderer.material.color = curColor;
		}
	}
	
	/// <summary>
	/// Resets to idle from any state, including a timed fade, and hides the object.
	/// </summary>
	public void EndFademanually() {
		curColor.a = 0f;
		renderer.enabled = false;
		gameObject.active = false;
		
		state = State.idle;
		
		transform.GetChild(0).localScale = new Vector3(0, 0, 0);
		colliderDisabled = true;
	}
	
	public bool IsFading() {
		return state != State.idle;
	}
}
