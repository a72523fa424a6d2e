/*
 * Narrows this object's local X scale to 0.9 at start, keeping Y and Z.
 */
using UnityEngine;

public class UnunoctiumScaler : MonoBehaviour {

	
	// Use this for initialization
	public void Start () {
			transform.localScale = new Vector3(0.9f, transform.localScale.y, transform.localScale.z);
	}
}
