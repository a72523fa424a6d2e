/*
 * Keeps a root scene that loads game levels additively on top of itself and swaps them behind a
 * fade. curLevel is both the loaded scene's name and the name of a GameObject that is found and
 * destroyed before the next level loads. LoadNewLevel starts the fade with LoadNewLevelDelayed as
 * its callback, and that callback does the swap; LoadNewLevelWithoutFade does the same swap at
 * once.
 */
using UnityEngine;

public class RootSceneScript : MonoBehaviour 
{
	string curLevel;
	string nextLevel;
	int curWorldInitialUnlockedLevels;
	int worldNum;
	bool loadAdditive = true;
	public AudioClip levelSelectMusic;
	public AudioClip[] worldMusic;
	FadeController fadeController;
	public GameObject text3D;

	void Start () {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			Screen.orientation = ScreenOrientation.Portrait;
			Application.targetFrameRate = 60;
		}
		
		Tracker.StartSession();
		
		// On every launch the newly unlocked world is set to -1 and "world9" becomes the last
		// selected world.
		PersistentData.SetNewlyUnlockedWorld(-1);
		PersistentData.SetLastSelectedWorld("world9");
		
		curLevel = Game.startScene;
		// Additive loading keeps this root scene and its objects in place under every level.
		Application.LoadLevelAdditive(curLevel);
		
		GameObject fadeObj = GameObject.Find("fade");
		if (fadeObj!=null)
		{
			fadeController = fadeObj.GetComponent<FadeController>();
			fadeController.FadeOut();
		}
	}

	public void SetCurrentWorldNum(int world)
	{
		worldNum = world;
	}

	public int GetCurrentWorldNum()
	{
		return worldNum;
	}

	public void SetCurWorldInitialUnlockedLevels(int unlockedLevels)
	{
		curWorldInitialUnlockedLevels = unlockedLevels;
	}

	public int GetCurWorldInitialUnlockedLevels()
	{
		return curWorldInitialUnlockedLevels;
	}

	public string GetLevelName()
	{
		return curLevel;
	}

	public void ChangeMusic(string level)
	{
		// No ingame music
	}

	public void RestartLevel()
	{
		ChangeMusic(curLevel);
		LoadNewLevel(curLevel, true);
	}

	public void LoadNewLevelWithoutFade(string newLevel)
	{
		if (PauseGameController.IsGamePaused())
		{
			PauseGameController.UnPauseGame();
		}
		// Same swap as LoadNewLevelDelayed but immediate, with no fade.
		GameObject gameObject = GameObject.Find(curLevel);
		if (gameObject != null)
		{
			Destroy(gameObject);
		}
	
		curLevel = newLevel;
		Application.LoadLevelAdditive(newLevel);
	}

	public void LoadNewLevel(string newLevel, bool lAdditive)
	{
		if (PauseGameController.IsGamePaused())
		{
			PauseGameController.UnPauseGame();
		}
		
		fadeController.FadeInOut(new FadeController.FadedOut(LoadNewLevelDelayed));
		this.loadAdditive = lAdditive;
		this.nextLevel = newLevel;
	}

	public void LoadNewLevelDelayed()
	{
		if (loadAdditive)
		{
			GameObject gameObject = GameObject.Find(curLevel);
			if (gameObject != null)
			{
				Destroy(gameObject);
			}
		
			curLevel = nextLevel;
			Application.LoadLevelAdditive(nextLevel);
		}
		else
		{
			// Non-additive loading replaces the open scenes instead of swapping one level, and
			// curLevel is left unchanged.
			Application.LoadLevel(nextLevel);
		}
	}
	
	public FadeController GetFadeController()
	{
		return fadeController;
	}
	
	public bool IsFading()
	{
		return fadeController.IsFading();
	}

	public void OnApplicationPause(bool paused)
	{
		// Tracker sessions end on pause and start again on resume.
		if(paused) {
			Tracker.EndSession();
		} else {
			Tracker.StartSession();
		}
	}
	
	public void OnApplicationQuit()
	{
		Tracker.EndSession();
	}
}
