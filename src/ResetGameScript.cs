/*
 * Adding or resetting this component in the editor calls PersistentData.ResetGame.
 */
using UnityEngine;

public class ResetGameScript : MonoBehaviour {
	void Reset () {
		PersistentData.ResetGame();
	}
}
