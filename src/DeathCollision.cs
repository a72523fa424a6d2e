/*
 * Trigger that calls Death on the GameEngine of the object named gameEngine when any collider
 * enters, unless the level is already completed.
 */
using UnityEngine;

public class DeathCollision : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		GameObject gameEngineObj = GameObject.Find("gameEngine");
		GameEngine gameEngine = gameEngineObj.GetComponent<GameEngine>();
		
		if (!gameEngine.LevelCompleted()) {
			gameEngine.Death();
		}
	}
}
