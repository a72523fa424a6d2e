/*
 * On trigger contact, credits a pickup to the GameEngine on the object named "gameEngine",
 * destroys this pickup, and spawns the particle prefab at its position, 4 units lower on z, under
 * the same parent.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour {
	public GameObject particlePrefab;
	
	void Awake () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		GameObject gameEngineObject = GameObject.Find("gameEngine");
		GameEngine gameEngine = gameEngineObject.GetComponent<GameEngine>();
		gameEngine.AddPickupCollected();
		
		// Destroy takes effect at the end of the frame, so the transform is still readable below.
		Destroy(gameObject);
		
		GameObject spawned = (GameObject)Instantiate(particlePrefab);
		spawned.transform.position = gameObject.transform.position + new Vector3(0,0,-4);
		spawned.transform.parent = gameObject.transform.parent;
	}
}
