/*
 * Rotates its object in discrete jumps rather than smoothly: with 8 steps of 0.05 s each step is
 * 45°, so after 0.12 s it shows 2 steps, 90°, on top of a fixed base rotation.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {
	[SerializeField]private int steps = 8;
	[SerializeField]private float secondsPerStep = 0.05f;
	private float stepsInDegrees;
	
	private float passedTime;

	public void Start () {
		stepsInDegrees = 360f/(float)steps;
	}
	
	public void Update () {
		passedTime += Time.deltaTime;
		int stepsPassed = (int)(passedTime/secondsPerStep);
		
		transform.rotation = Quaternion.AngleAxis(90, Vector3.right)*Quaternion.AngleAxis(180, Vector3.forward)*Quaternion.AngleAxis(stepsPassed*stepsInDegrees, Vector3.up);
	}
}
