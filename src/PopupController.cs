/*
 * Shows and hides a popup by fading its material alpha along a smoothstep curve each frame and
 * copying that alpha into the FadeController found through "rootScene". It can also pause the game
 * while shown. State moves hidden → fadingIn → visible → fadingOut → hidden; FadeIn works only
 * from hidden and FadeOut only from visible, while Show and Hide jump straight to the end state.
 * Children stay inactive unless the popup is fully visible, and AfterFadeIn and AfterFadeOut fire
 * when a fade ends.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {
	public delegate void SimpleCallBack();

	// vars
	float currentVisibility;
	State state = State.hidden;
	Color curColor;
	FadeController fadeController;
	RootSceneScript rootScript;
	
	public bool PauseGame = true;
	public float fadeSpeed = 0.25f;
	public SimpleCallBack AfterFadeIn, AfterFadeOut;
	
	static float minFadingTransparency = 0;

	#region Unity Functions
	
	void Awake () {
		curColor = renderer.material.color;
		renderer.enabled = false;
		
		// Deactivates all children, then reactivates the root alone so Update keeps running.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		GameObject root = GameObject.Find("rootScene");
		rootScript = root.GetComponent<RootSceneScript>();
		fadeController = rootScript.GetFadeController();
	}
	
	float fadeFunction(float min, float max, float input) {
		// Smoothstep: t = (input − min)/(max − min), then 3t² − 2t³; input 0.5 gives t ≈ 0.495 and
		// alpha ≈ 0.49. Input is not clamped.
		float close_to_one = (input - min) / (max - min);
		return close_to_one * close_to_one * (3.0f - 2.0f * close_to_one);
	}
	
	void Update () {
		if(state == State.fadingIn) {
			curColor.a = fadeFunction(0.01f, 1.0f, currentVisibility);
			// The step is per frame, not scaled by deltaTime, so the fade still moves while the
			// time scale is 0; at 0.25, alpha reaches 1 on the fifth Update.
			currentVisibility += fadeSpeed;
			if(curColor.a >= 1) {
				curColor.a = 1;
				state = State.visible;
				gameObject.SetActiveRecursively(true);
				// tell anyone who cares that we've faded in
				if(AfterFadeIn != null) {
					AfterFadeIn();
				}
			}
			renderer.material.color = curColor;
			fadeController.FadeManually(curColor.a - minFadingTransparency);


		} else if (state == State.fadingOut) {
			// Alpha is computed before the decrement, and the end is detected on
			// currentVisibility; at 0.25 the fade from 1 reaches 0 on the fourth Update.
			curColor.a = fadeFunction(0.01f, 1.0f, currentVisibility);
			currentVisibility -= fadeSpeed;
			Debug.Log(curColor.a+"   "+currentVisibility);
			if(currentVisibility <= 0) {
				curColor.a = 0;
				state = State.hidden;
				renderer.enabled = false;
				//reset pause
				if(PauseGame) {
					PauseGameController.UnPauseGame();
				}
				// tell anyone who cares that we've faded out
				if(AfterFadeOut != null) {
					AfterFadeOut();
				}
			}
			renderer.material.color = curColor;
			fadeController.FadeManually(curColor.a - minFadingTransparency);
		}
		
		// Escape maps to the Android back key; it is handled only on Android or in the Windows
		// editor and only while the popup is not hidden.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor ) {
			if(state != State.hidden && Input.GetKeyDown(KeyCode.Escape)) {
				OnAndroidBackButton(); 
			}
		}
	}
	
	#endregion
	#region PopupController Functions
	
	/// <summary>
	/// Virtual, so a subclass can replace closing with its own behaviour.
	/// </summary>
	public virtual void OnAndroidBackButton() {
		HideAndDestroy();
	}
	
	public void HideAndDestroy(){
		Hide();
		// Hide runs first, so the pause is released before the object goes.
		Destroy(gameObject);
	}
	
	public void Show() {
		fadeController.EndFademanually();
		// Jumps straight to visible with no fade.
		state = State.visible;
		renderer.enabled = true;
		currentVisibility = 1.0f;
		curColor.a = 1;
		fadeController.FadeManually(1.0f);
		gameObject.SetActiveRecursively(true);
		//pause too
		if(PauseGame){
			PauseGameController.PauseGame();
		}
	}
	
	public void Hide() {
		fadeController.EndFademanually();
		state = State.hidden;
		currentVisibility = 0.0f;
		curColor.a = 0;
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		renderer.enabled = false;
		//reset pause
		if(PauseGame){
			PauseGameController.UnPauseGame();
		}
	}
	
	public void FadeIn() {
		// The guard makes repeat calls during a fade do nothing, so PauseGame is not called twice,
		// which would save a time scale of 0.
		if(state == State.hidden) {
			state = State.fadingIn;
			currentVisibility = 0.0f;
			curColor.a = 0;
			renderer.material.color = curColor;
			renderer.enabled = true;
			fadeController.FadeManually(curColor.a - minFadingTransparency);
			//pause
			if(PauseGame){
				PauseGameController.PauseGame();
			}
		}
	}
	
	public void FadeOut() {
		if(state == State.visible) {
			state = State.fadingOut;
			currentVisibility = 1.0f;
			curColor.a = 1;
			renderer.material.color = curColor;
			
			// Children are turned off as the fade-out starts, so only the root's fading material
			// shows.
			gameObject.SetActiveRecursively(false);
			gameObject.active = true;
			
			fadeController.FadeManually(curColor.a - minFadingTransparency);
		}
	}
	#endregion
	#region Enums
	enum State {
		fadingIn, fadingOut, visible, hidden
	}
	#endregion
}
