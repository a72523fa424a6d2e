/*
 * Loops a pickup's sprite frames through the Animation2D base, with Update advancing it by
 * Time.deltaTime. Pickups start in ANIMATING and play frames animStartFrame to animEndFrame from a
 * random frame, so nearby pickups are out of step. AnimationDone switches ANIMATING to IDLE, and
 * the IDLE case changes nothing further.
 */
using UnityEngine;

public class PickupAnimation : Animation2D {
	
	public enum AnimationType {
		IDLE,
		ANIMATING
	}
	
	// animations
	public int idleStartFrame = 1;
	public int idleEndFrame = 1;
	public int idleSpeed = 14;
	public int animStartFrame = 1;
	public int animEndFrame = 6;
	public int animSpeed = 14;
	// our current state
	AnimationType state = AnimationType.ANIMATING;
	//random start frame, so not all pickups are synced
	protected int startFrame;
	
	protected override void Awake () {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		// Random.value lies in [0,1], so truncating value × 3.99 gives 0 to 3; 1.0 gives 3.99,
		// which becomes 3.
		startFrame = (int)(Random.value*3.99f);
		SetAnimation(state);
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateAnimation(Time.deltaTime);
	}
	
	public void SetAnimation(AnimationType type){
		state = type;
		switch(state){
		case AnimationType.IDLE:
			break;
		case AnimationType.ANIMATING:
			renderer.enabled = true;
			// Also makes the renderer visible again before playing.
			PlayFromFrame(startFrame, animStartFrame, animEndFrame, animSpeed, -1, WrapMode.Default);
			break;
		}
	}
	
	public AnimationType GetAnimation(){
		return state;
	}
	
	public void AnimationDone(){
		switch(state){
		case AnimationType.IDLE:
			
			break;
		case AnimationType.ANIMATING:
			// IDLE leaves the renderer and current frame as they are.
			SetAnimation(AnimationType.IDLE);
			break;
		}
	}
}
