/*
 * Drives a tiled sprite through three named clips, idle, moving and interacted, on top of
 * Animation2D's frame stepping. SetAnimation records the state and starts the frame range for
 * moving or interacted. When Animation2D sends AnimationDone, both of those return to idle. Update
 * feeds the frame time into UpdateAnimation.
 */
using UnityEngine;

public class AnimAnimation : Animation2D
{
	public enum AnimationType { IDLE, MOVING, INTERACTED };
	
	public int idleStartFrame = 1;
	public int idleEndFrame = 1;
	public int idleSpeed = 14;
	
	public int movingStartFrame = 0;
	public int movingEndFrame = 5;
	public int movingSpeed = 1;
	
	public int interactedStartFrame = 6;
	public int interactedEndFrame = 11;
	public int interactedSpeed = 1;
	
	public WrapMode wrapMode;
	
	private AnimationType state;
	
	override protected void Awake () {
		base.Awake ();
	}
			
	override protected void Start ()
	{
		base.Start ();
	}
	
	void Update () {
		UpdateAnimation(Time.deltaTime);
	}
	
	public void SetAnimation(AnimationType type) {
		state = type;
		switch(state) {
			case AnimationType.IDLE:
				// Idle only records the state and leaves the current frame range playing.
				break;
			case AnimationType.MOVING:
				// The speed is passed as frames per second, and a repeat count of -1 counts down
				// away from zero, so the clip loops until another SetAnimation call.
				Play(movingStartFrame, movingEndFrame, movingSpeed, -1, wrapMode);
				break;
			case AnimationType.INTERACTED:
				Play(interactedStartFrame, interactedEndFrame, interactedSpeed, -1, wrapMode);
				break;
		}
	}
	
	public AnimationType GetAnimation () {
		return state;
	}
	
	/// <summary>
	/// Receives the message that Animation2D sends with SendMessage when a clip runs out of
	/// repeats.
	/// </summary>
	public void AnimationDone () {
		
		switch (state) {
		case AnimationType.IDLE:
			break;
		case AnimationType.MOVING:
			SetAnimation(AnimationType.IDLE);
			break;
		case AnimationType.INTERACTED:
			SetAnimation(AnimationType.IDLE);
			break;
		}
		
	}
}
