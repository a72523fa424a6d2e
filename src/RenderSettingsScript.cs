/*
 * In the editor, adding or resetting the component copies the scene's current ambient light.
 */
using UnityEngine;

public class RenderSettingsScript : MonoBehaviour {
	public Color ambientLight;
	
	void Reset()
	{
		ambientLight = RenderSettings.ambientLight;
	}
	
	void Awake () {
	}
}
