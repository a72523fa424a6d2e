/*
 * Pauses the game by dimming the screen, saving and zeroing Time.timeScale, pausing audio and
 * darkening two point lights found by name, with the original values kept in static fields.
 * UnPauseGame restores from those fields, so the two calls must alternate; a second PauseGame
 * would save a time scale of 0 and the already darkened light values.
 */
using UnityEngine;

public class PauseGameController : MonoBehaviour {
	static float savedTimeScale;
	static float originalLightIntensity;
	static Color originalLightColor;
	static Light light;
	static Light lightHalo;
	static Color originalHaloColor;
	
	public static void PauseGame(){
		Camera.main.GetComponent<ScreenDimController>().Dim(true);
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0;
		AudioListener.pause = true;
		
		// adjust the lights too
		GameObject lightObject = GameObject.Find("Point light");
		if(lightObject != null){
			light = lightObject.GetComponent<Light>();
			
			originalLightIntensity = light.intensity;
			originalLightColor = light.color;
			
			light.intensity = 3;
			light.color = new Color(0.086f,0.09f,0.106f,1);
		}
		
		// adjust halo light too
		GameObject haloLightObject = GameObject.Find("Point light-halo");
		if(haloLightObject != null){
			lightHalo = haloLightObject.GetComponent<Light>();
			
			originalHaloColor = lightHalo.color;
			
			lightHalo.color = new Color(0.086f,0.09f,0.106f,1);
		}
		
	}
	
	public static void UnPauseGame(){
		// The dim is lifted only when no "iceCubeGenerator" object is in the scene.
		if(GameObject.Find("iceCubeGenerator") == null){
			Camera.main.GetComponent<ScreenDimController>().Dim(false);
		}
		

		Time.timeScale = savedTimeScale;
		AudioListener.pause = false;
		
		// The light fields stay null until PauseGame has found the objects, so restoring is
		// skipped.
		if(light != null){
			light.intensity = originalLightIntensity;
			light.color = originalLightColor;
		}
		
		if(lightHalo != null){
			lightHalo.color = originalHaloColor;
		}
		
	}
	
	public static bool IsGamePaused(){
		// Any other code that sets the time scale to 0 also counts as paused here.
		return Time.timeScale == 0;
	}
}
