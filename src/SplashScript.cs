/*
 * Shows for displayTime seconds, then has the root scene load "mainMenu" without a fade and
 * destroys its own object; without a rootScene it retries every frame.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour 
{
	private float timeLeft;
	public float displayTime = 1.0f;

	private void Start ()
	{
		timeLeft = displayTime;
	}

	private void Update ()
	{
		timeLeft -= Time.deltaTime;
		if(timeLeft < 0)
		{
			GameObject gameObject = GameObject.Find("rootScene");
			if(gameObject!=null)
			{
				RootSceneScript script = gameObject.GetComponent<RootSceneScript>();
				if(script!=null)
				{
					script.LoadNewLevelWithoutFade("mainMenu");
					Destroy(this.gameObject);
				}
			}
		}
	}
}
