using UnityEngine;

public class LevelSelectScript : ClickableObject {
	
	public Texture levelLocked;
	public Texture levelUnlocked;
	public Texture levelCompleted;
	public GameObject levelNumber;
	public Material textLocked;
	
	bool unlocked;
	
	/// <summary>
	/// Names look like "world&lt;n&gt;" or "&lt;prefix&gt;_&lt;n&gt;". int.Parse throws if the rest
	/// of the name is not a number. In the second form everything after the first underscore is
	/// parsed, so "level_03" gives 3.
	/// </summary>
	private int GetLevelNumber()
	{
		int levelNum;
		
		if (name.StartsWith("world"))
		{
			levelNum = int.Parse(name.Substring("world".Length));
		}
		else
		{
			levelNum = int.Parse(name.Substring(name.IndexOf("_") + 1));
		}
		
		return levelNum;
	}
	
	// Use this for initialization
	void Start () {
		
		//Texture level name ends with the level nummber. eg: level_0 the first level,
		//so we parse the number ignoring the leading zeros. This is to keep the image
		//names consistent
		int levelNum = GetLevelNumber();
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		
		TextMesh text = levelNumber.GetComponent<TextMesh>();
		// Numbers are stored from zero and shown from one, so level 0 is labelled "1".
		text.text = "" + (levelNum + 1);
		
		// A level is unlocked when its number is at most the stored completion value for the
		// current world, so that value acts as the highest open index.
		if (levelNum <= PersistentData.GetLevelCompleted(rootSceneScript.GetCurrentWorldNum()))
		{
			if (PersistentData.IsLastSelectedLevel(levelNum))
			{
				// Child 0 is the highlight, and Select relies on the same layout.
				Transform hilite = transform.GetChild(0);
				hilite.renderer.enabled = true;
				hilite.animation.Play();
				
			}
			
			unlocked = true;
			
			if (PersistentData.CurrentLevelHasBeenCompleted(name))
			{
				//PersistentData only stores individual medals and not all of them together, that's why we
				//need to call the different Get functions and set the visibility of the medals here (medal1_speed, medal2_jumps, medal3_rotations).
				
				if (PersistentData.GetHasJumpsMedal(name))
				{
					Transform medalJumps = transform.Find("medal2_jumps");
					medalJumps.renderer.enabled = true;
				}
				
				if (PersistentData.GetHasRotateMedal(name))
				{
					Transform medalRotations = transform.Find("medal3_rotations");
					medalRotations.renderer.enabled = true;
				}
				
				if (PersistentData.GetHasTimeMedal(name))
				{
					Transform medalSpeed = transform.Find("medal1_speed");
					medalSpeed.renderer.enabled = true;
				}
				
				renderer.material.mainTexture = levelCompleted;
			}
			else
			{
				renderer.material.mainTexture = levelUnlocked;
			}
		}
		else
		{
			renderer.material.mainTexture = levelLocked;
			
			MeshRenderer meshRenderer = levelNumber.GetComponent<MeshRenderer>();
			meshRenderer.material = textLocked;
		}
	}
	
	public override void Select()
	{						
		if (unlocked == true)
		{
			GameObject rootScene = GameObject.Find("rootScene");
			
			if (rootScene != null)
			{
				RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
				if (rootSceneScript != null)
				{
					// Clears every highlight in the scene so that only the chosen level stays lit.
					foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("hilite"))
					{
						gameObject.renderer.enabled = false;
						gameObject.animation.Stop();
					}
					
					Transform hilite = transform.GetChild(0);
					hilite.renderer.enabled = true;
					hilite.animation.Play();
						
					// The level is loaded by its object name, so the name has to match what
					// LoadNewLevel expects.
					rootSceneScript.LoadNewLevel(name, true);
					
					GameObject soundManager = GameObject.Find("soundManager");
					SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
					
					// The error is only logged, so the next line still runs with a null
					// soundPlayer.
					if (soundPlayer == null)
					{
						Debug.LogError("No sound manager found...");
					}
					
					soundPlayer.PlayButtonClickSound();
					
					PersistentData.SetLastSelectedLevel(GetLevelNumber());
				}
				else
				{
					Debug.LogError("RootSceneScript not found!");
				}
			}
			else
			{
				Debug.LogError("rootScene not found!");
			}
		}
	}
}
