/*
 * Keeps the screen awake for 30 seconds after start or the last Touch, then sets the sleep timeout
 * to 30; Dim(false) keeps it awake and stops Update from changing it.
 */
using UnityEngine;

public class ScreenDimController : MonoBehaviour {
	private float dimDelay;
	private bool canDim = true;

	public void Start () {
		dimDelay = Time.realtimeSinceStartup + 30;
	}
	
	public void Dim(bool enable)
	{
		canDim = enable;
	
		if(!enable) {
			Screen.sleepTimeout = -1;
		} else {
			Screen.sleepTimeout = 30;
		}
	}
	
	public void Touch()
	{
		dimDelay = Time.realtimeSinceStartup + 30;
		Screen.sleepTimeout = -1;
	}

	public void Update () {
		if(canDim && Time.realtimeSinceStartup <= dimDelay) {
			Screen.sleepTimeout = -1;
		} else if(canDim) {
			Screen.sleepTimeout = 30;
		}
	}
}
