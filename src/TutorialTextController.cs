/*
 * Keeps a tutorial text hidden for a fixed delay, then fades its material alpha in along a
 * smoothstep curve and leaves it fully visible. All timing runs in FixedUpdate, so it counts
 * physics steps, not seconds.
 */
using UnityEngine;

public class TutorialTextController : MonoBehaviour {

	private Color curColor;
	static float maxCountDown = 2f;
	private float countDown = maxCountDown;
	private State state = State.countingDown;
	float i;
	
	// Use this for initialization
	void Start () {
		curColor = renderer.material.color;
		renderer.enabled = false;
	}
	
	private float smoothstep(float min, float max, float input) {
		float x = (input - min) / (max - min);
		return x * x * (3 - 2 * x);
	}
	
	// Called once per physics step
	void FixedUpdate () {
		if(state == State.countingDown)
		{
			// Starting from 2 and dropping 0.05 per step, the delay lasts 40 physics steps.
			countDown -= 0.05f;
			if(countDown <= 0) 
			{
				state = State.fadingIn;
				i = 0;
				curColor.a = 0;
				renderer.material.color = curColor;
				renderer.enabled = true;
			}
		}

		if (state == State.fadingIn) {
			curColor.a = smoothstep(0.01f, 1f, i);
			i+=0.025f;
			if (curColor.a >= 1f) {
				curColor.a = 1f;
				state = State.visible;
			}
			renderer.material.color = curColor;
		}
	}
	
	private enum State
	{
		countingDown,
		fadingIn,
		visible,
	}
}
