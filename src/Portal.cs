using UnityEngine;

public class Portal : MonoBehaviour {
	public Portal connectedPortal;
	
	private GameObject transportedCube;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnTriggerEnter(Collider other) {
		Debug.Log ("entering");
		if (transportedCube) {
			Debug.LogError ("Cube already exists on this portal");
			Destroy (transportedCube);
		}
		
		// copia la carta
		transportedCube = Instantiate(other.gameObject) as GameObject;
		
		// disabilita la carta di partenza
		transportedCube.rigidbody.isKinematic = true;
		transportedCube.collider.enabled = false;
		
		// sposta la carta nel portale arrivo
		transportedCube.transform.position = connectedPortal.transform.position;
	}
	
	void OnTriggerExit(Collider other) {
		Debug.Log ("leaving");
		
		// distrugge la carta nel portale di partenza
		Destroy (transportedCube);
		// Only one copy is kept per portal. Leaving removes it, even if another object entered in
		// the meantime.
		transportedCube = null;
	}
}
