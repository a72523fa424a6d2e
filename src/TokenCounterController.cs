/*
 * Hides its object and all of its children as soon as it starts.
 */
using UnityEngine;

public class TokenCounterController : MonoBehaviour {

	public GameObject tokenCount;
	TextMesh count;
	RootSceneScript rootScript;

	void Start () {
		
		gameObject.SetActiveRecursively(false);
	}
	
	void Update () {

	}
}
