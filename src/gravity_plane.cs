using UnityEngine;

/// <summary>
/// Rotates the plane to follow the phone's tilt, smoothed over frames.
/// </summary>
public class gravity_plane : MonoBehaviour
{
    private float angle = 0;

	private InputController input;

    // Use this for initialization
    void Start()
    {
		input = Camera.main.GetComponent<InputController>();
		angle = input.GetPhoneAngle() * 180f/Mathf.PI;
    }
	
	// Update is called once per frame
	void Update() {

		float newAngle = input.GetPhoneAngle() * 180f/Mathf.PI;
		float diff = newAngle - angle;
		// Moves the new angle by 360 so the blend takes the short way round. For example, angle
		// 170 and new -170 gives diff -340, so new becomes 190 and the blend gives 176.
		if (Mathf.Abs(diff) > 180) {
			newAngle += -360 * Mathf.Sign(diff);
		}
		// Each frame moves 30% of the way toward the new angle.
		angle = angle * 0.7f + newAngle * 0.3f;
		// Wraps the angle back into the range -180 to 180.
		if (angle > 180) {
			angle -= 360;
		} else if (angle < -180) {
			angle += 360;
		}
		transform.localEulerAngles = new Vector3(0, -angle, 0f);
	}
}
