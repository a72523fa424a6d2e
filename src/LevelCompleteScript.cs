/*
 * Drives the end-of-level popup in two phases. Callers first record the level number, the
 * statistics and which medals or world messages to show, then call Activate, which starts a fade
 * whose callback moves the popup into view and removes the scene objects named "iceCube" and
 * "ingameMenu". If any special-congratulations flag was set, a congratulations screen with
 * particles, a next-screen button and a rate button appears first, and the state waits in
 * specialCongratsPopup. Otherwise, or once ActivatePopupElements is called, the statistics view is
 * enabled and the state becomes active. Only in the active state does FixedUpdate count down the
 * delayed medal and message reveals, each waiting 2.0 countdown units longer than the one
 * requested before it.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour {

	public Texture originalBackgroundTexture;
	/// <summary>
	/// The four *TextureBG fields replace this object's own material texture on the congratulations
	/// screen, and ActivatePopupElements puts originalBackgroundTexture back.
	/// </summary>
	public Texture secretWorldUnlockedTextureBG;
	public Texture allLevelsCompletedTextureBG;
	public Texture allStarsAchievedTextureBG;
	public Texture completeAllLevelsTextureBG;
	/// <summary>
	/// These textures go on congratsImage; the two plasma-world cases reuse allStarsAchievedImage
	/// rather than having their own.
	/// </summary>
	public Texture secretWorldUnlockedImage;
	public Texture allLevelsCompletedImage;
	public Texture allStarsAchievedImage;
	public Texture completeAllLevelsImage;
	
	/// <summary>
	/// The congrats objects appear only on the special screen and are destroyed, not hidden, by
	/// ActivatePopupElements, so that screen can appear at most once per popup.
	/// </summary>
	public GameObject congratsMessage;
	public GameObject congratsHeader;
	public GameObject congratsFooter;
	public GameObject congratsImage;
	public GameObject rateButtonPrefab;
	/// <summary>
	/// Holds the instance made from rateButtonPrefab; it stays null unless the special screen was
	/// shown, which is why ActivatePopupElements checks it before destroying.
	/// </summary>
	private GameObject rateButton;
	public GameObject specialButtonToGoToNextScreenPrefab;
	private GameObject specialButtonToGoToNextScreen;
	
	/// <summary>
	/// Set by the Show*Message methods; ShowPopupAndChildren tests them in this declaration order,
	/// and only the first one that is true picks the congratulations layout.
	/// </summary>
	private bool completeAllLevelsToUnlockSecretWorld;
	private bool secretWorldUnlocked;
	private bool allLevelsCompleted;
	private bool allStarsAchieved;
	private bool unlockPlasmaWorld;
	private bool plasmaWorldUnlocked;
	
	public GameObject textTime;
	public GameObject textJumps;
	public GameObject textFlips;
	public GameObject textLevelComplete;
	
	public GameObject messageTime;
	public GameObject messageJumps;
	public GameObject messageFlips;
	public GameObject textNewWorldUnlocked;

	public GameObject medalTime;
	public GameObject medalJumps;
	public GameObject medalFlips;
	
	public GameObject particlesPrefab;
	
	/// <summary>
	/// True while a delayed reveal is pending; FixedUpdate clears each flag as its reveal fires, so
	/// each reveal happens once per request.
	/// </summary>
	bool showMedalTimeDelayed;
	bool showMedalJumpsDelayed;
	bool showMedalFlipsDelayed;
	bool showWorldUnlockedDelayed;
	
	/// <summary>
	/// Static, so every instance shares it; each delayed request adds it to delayIncrease.
	/// </summary>
	static float delay = 2.0f;
	float initialTime;
	
	public GameObject []ButtonsInsidePopup;
	
	/// <summary>
	/// World position the popup is moved to when it is shown.
	/// </summary>
	Vector3 finalPosition = new Vector3(-16.97f, 6.7f, -33.0f);
	
	/// <summary>
	/// Running total of delay handed out to delayed requests: the first gets 2.0, the second 4.0,
	/// the third 6.0, so reveals follow call order. Nothing in this class resets it.
	/// </summary>
	float delayIncrease;
	float showTimeMedalDelayedCountDown;
	float showJumpsMedalDelayedCountDown;
	float showFlipsMedalDelayedCountDown;
	float showWorldUnlockedDelayedCountDown;
	
	/// <summary>
	/// inactive until the fade callback runs; specialCongratsPopup while the congratulations screen
	/// is up; active once the statistics view is enabled, which is the only state in which delayed
	/// reveals advance.
	/// </summary>
	enum State { active, inactive, specialCongratsPopup };
	State state;
	
	SoundPlayer soundPlayer;
	
	/// <summary>
	/// Medals to show at once, without sound or particles, when ActivatePopupElements runs.
	/// </summary>
	bool showTimeMedal;
	bool showJumpsMedal;
	bool showFlipsMedal;
	
	void Start ()
	{
		state = State.inactive;
		
		// An object named "soundManager" must exist, since calling GetComponent on a null result
		// throws here.
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
	}
	
	public void SetLevelCompleteNumber(int levelNum)
	{
		// Example: levelNum 5 gives the translated "Level", a space, "5", a space and the
		// translated "complete"; the number is shown exactly as passed.
		TextMesh levelComplete = textLevelComplete.GetComponent<TextMesh>();
		levelComplete.text = Translate.TranslateString("Level") + " " + levelNum + " " + Translate.TranslateString("complete");
	}
	
	public void SetStatistics(string time, string jumps, string flips)
	{
		// Appends to whatever the meshes already hold, so any label text set beforehand stays in
		// front; a second call appends the values again.
		TextMesh statTime = textTime.GetComponent<TextMesh>();
		statTime.text += time;
		
		statTime = textJumps.GetComponent<TextMesh>();
		statTime.text += jumps;
		
		statTime = textFlips.GetComponent<TextMesh>();
		statTime.text += flips;
	}
	
	public void ShowTimeMedal()
	{
		// Only sets a flag that ActivatePopupElements reads, so calling it after that method has
		// no visible effect.
		showTimeMedal = true;
	}
	
	public void ShowJumpsMedal()
	{
		showJumpsMedal = true;
	}
	
	public void ShowFlipsMedal()
	{
		showFlipsMedal = true;
	}
	
	public void ShowTimeMedalDelayed()
	{
		// Example: ShowTimeMedalDelayed then ShowJumpsMedalDelayed gives countdowns of 2.0 and
		// 4.0; at 0.05 per fixed step the time medal appears after about 40 active steps and the
		// jumps medal about 40 steps after that.
		showMedalTimeDelayed = true;
		delayIncrease += delay;
		showTimeMedalDelayedCountDown = delayIncrease;
	}
	
	public void ShowJumpsMedalDelayed()
	{
		showMedalJumpsDelayed = true;
		delayIncrease += delay;
		showJumpsMedalDelayedCountDown = delayIncrease;
	}
	
	public void ShowFlipsMedalDelayed()
	{
		showMedalFlipsDelayed = true;
		delayIncrease += delay;
		showFlipsMedalDelayedCountDown = delayIncrease;
	}
	
	public void ShowNewWorldUnlockedMessage()
	{
		// Reveals textNewWorldUnlocked with whatever text it already holds and sets no special
		// flag, so this call alone leads to no congratulations screen.
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
	}
	
	public void ShowSecretWorldUnlockedMessage()
	{
		// Every world-message method writes the same text mesh and the same countdown, so when
		// several are called, the last text and the last (largest) delay win, while every flag
		// they set stays true.
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("Secret world unlocked!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		// Makes ShowPopupAndChildren show the congratulations screen before the statistics.
		secretWorldUnlocked = true;
	}
	
	public void ShowAllStarsAchievedMessage()
	{
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("All stars earned!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		allStarsAchieved = true;
	}
	
	public void ShowAllLevelsCompletedMessage()
	{
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("All levels completed!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		allLevelsCompleted = true;
	}
	
	public void ShowCompleteAllLevelsToUnlockSecretWorldMessage()
	{
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("Complete all the levels to\nunlock the next world!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		completeAllLevelsToUnlockSecretWorld = true;
	}
	
	public void ShowUnlockPlasmaWorldMessage()
	{
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("Ununoctium completed!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		unlockPlasmaWorld = true;
	}
	
	public void ShowPlasmaWorldUnlockedMessage()
	{
		TextMesh statTime = textNewWorldUnlocked.GetComponent<TextMesh>();
		statTime.text = Translate.TranslateString("Plasma world unlocked!");
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		
		plasmaWorldUnlocked = true;
	}
	
	/// <summary>
	/// Switches to the statistics view, either from the congratulations screen or directly from
	/// ShowPopupAndChildren. It tears down the special-screen objects, restores the background,
	/// enables each popup button and the stat texts, shows the immediate medals, and enters the
	/// active state so FixedUpdate starts the delayed reveals.
	/// </summary>
	public void ActivatePopupElements()
	{		
		// These Destroy calls run even when the special screen was never shown, so after this
		// method those objects are gone for good.
		Destroy(congratsFooter);
		Destroy(congratsHeader);
		Destroy(congratsImage);
		Destroy(congratsMessage);
		
		if (specialButtonToGoToNextScreen != null)
		{
			Destroy(specialButtonToGoToNextScreen);
		}
		
		if (rateButton != null)
		{
			Destroy(rateButton);
		}
		
		renderer.material.mainTexture = this.originalBackgroundTexture;
		
		// Each entry needs a renderer, a first child with a renderer and a ClickableButton
		// component; a missing one makes this loop throw partway through.
		foreach(GameObject button in ButtonsInsidePopup)
		{
			button.renderer.enabled = true;
			button.transform.GetChild(0).renderer.enabled = true;
			
			ClickableButton clickableButton = button.GetComponent<ClickableButton>();
			clickableButton.Enable();
		}
		
		messageTime.renderer.enabled = true;
		messageJumps.renderer.enabled = true;
		messageFlips.renderer.enabled = true;
		textTime.renderer.enabled = true;
		textJumps.renderer.enabled = true;
		textFlips.renderer.enabled = true;
		textLevelComplete.renderer.enabled = true;
		
		if (showTimeMedal)
		{
			medalTime.renderer.enabled = true;
		}
		
		if (showJumpsMedal)
		{
			medalJumps.renderer.enabled = true;
		}
		
		if (showFlipsMedal)
		{
			medalFlips.renderer.enabled = true;
		}
		
		state = State.active;
	}
	
	/// <summary>
	/// Activate passes this to the fade controller as its FadedOut callback, so the move and the
	/// removals below happen inside the fade.
	/// </summary>
	void ShowPopupAndChildren()
	{
		transform.position = finalPosition;
		
		GameObject iceCube = GameObject.Find("iceCube");
		Destroy(iceCube);
		
		GameObject ingameMenu = GameObject.Find("ingameMenu");
		Destroy(ingameMenu);
		
		// Any one flag routes to the congratulations screen; the else branch goes straight to the
		// statistics view.
		if (completeAllLevelsToUnlockSecretWorld || secretWorldUnlocked || allLevelsCompleted || allStarsAchieved || unlockPlasmaWorld || plasmaWorldUnlocked)
		{
			// The state stays here, with delayed reveals paused, until ActivatePopupElements is
			// called.
			state = State.specialCongratsPopup;
			
			if (completeAllLevelsToUnlockSecretWorld)
			{
				renderer.material.mainTexture = this.completeAllLevelsTextureBG;
							
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("Complete all levels to unlock\nthe secret world");
				congratsFooter.transform.localPosition = new Vector3(3.18f, 0.3f, 2.6f);
							
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("YOU COMPLETED\nRADON");
				congratsHeader.transform.localPosition = new Vector3(3.29f, 0.3f, 0.82f);
				
				congratsImage.renderer.material.mainTexture = completeAllLevelsImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -1.23f);
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1f, 0.2929688f);
			}
			else if (secretWorldUnlocked)
			{
				renderer.material.mainTexture = this.secretWorldUnlockedTextureBG;
			
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("You have unlocked the secret world");
				congratsFooter.transform.localPosition = new Vector3(3.2f, 0.3f, -2.92f);
			
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("UNUNOCTIUM");
				congratsHeader.transform.localPosition = new Vector3(2.58f, 0.3f, 1.36f);
			
				congratsImage.renderer.material.mainTexture = secretWorldUnlockedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.47f);
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1f, 0.484375f);
			}
			else if (allLevelsCompleted)
			{
				renderer.material.mainTexture = this.allLevelsCompletedTextureBG;
								
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("Collect all the rewards\nto complete the game");
				congratsFooter.transform.localPosition = new Vector3(2.17f, 0.3f, 2.69f);
								
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("ALL LEVELS\nCOMPLETE");
				congratsHeader.transform.localPosition = new Vector3(2.21f, 0.3f, 1.2f);
								
				congratsImage.renderer.material.mainTexture = allLevelsCompletedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.935f);
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1f, 0.2929688f);
			}
			else if (allStarsAchieved)
			{
				renderer.material.mainTexture = this.allStarsAchievedTextureBG;
								
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("You have earned all the rewards!");
				congratsFooter.transform.localPosition = new Vector3(2.9f, 0.3f, -2.92f);
								
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("GAME COMPLETE");
				congratsHeader.transform.localPosition = new Vector3(3.25f, 0.3f, 1.36f);
								
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.72f);
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1f, 0.484375f);
			}
			else if (unlockPlasmaWorld)
			{
				// Reuses the background and layout positions of the
				// completeAllLevelsToUnlockSecretWorld branch.
				renderer.material.mainTexture = this.completeAllLevelsTextureBG;
							
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
					// Example: if NumMissingStarsToUnlockPlasmaWorld returns 12, the footer reads
					// the translated "Collect", a space, "12", a space and the translated rest of
					// the sentence.
					textMesh.text = Translate.TranslateString("Collect") + " " + PersistentData.NumMissingStarsToUnlockPlasmaWorld () + " " + Translate.TranslateString("stars to unlock the next\nworld!");
				congratsFooter.transform.localPosition = new Vector3(3.18f, 0.3f, 2.6f);
							
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("YOU COMPLETED\nUNUNOCTIUM");
				congratsHeader.transform.localPosition = new Vector3(3.29f, 0.3f, 0.82f);
				
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -1.23f);
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1f, 0.2929688f);
			}
			else if (plasmaWorldUnlocked)
			{
				// Reuses the secretWorldUnlocked background, footer and image layout, with its own
				// header position.
				renderer.material.mainTexture = this.secretWorldUnlockedTextureBG;
			
				TextMesh textMesh = congratsFooter.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("You have unlocked the plasma world");
				congratsFooter.transform.localPosition = new Vector3(3.2f, 0.3f, -2.92f);
			
				textMesh = congratsHeader.GetComponent<TextMesh>();
				textMesh.text = Translate.TranslateString("PLASMA");
				congratsHeader.transform.localPosition = new Vector3(1.46f, 0.3f, 1.36f);
			
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.47f);
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1f, 0.484375f);
			}
			
			congratsFooter.renderer.enabled = true;
			congratsHeader.renderer.enabled = true;
			congratsImage.renderer.enabled = true;
			congratsMessage.renderer.enabled = true;
			
			// Six particle effects go under congratsMessage, spaced 10 local units apart from x 7
			// to x 57.
			GameObject particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(7f, -3.0f, -1.0f);
				
			particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(17f, -3.0f, -1.0f);
				
			particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(27f, -3.0f, -1.0f);
				
			particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(37f, -3.0f, -1.0f);
				
			particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(47f, -3.0f, -1.0f);
			
			particles = (GameObject)Instantiate(particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3(57f, -3.0f, -1.0f);
			
			soundPlayer.PlayCongratsPopupSound();
			
			// Both buttons become children of this popup and are kept in fields, so
			// ActivatePopupElements can destroy them.
			specialButtonToGoToNextScreen = (GameObject)Instantiate(specialButtonToGoToNextScreenPrefab);
			specialButtonToGoToNextScreen.transform.parent = transform;
			
			rateButton = (GameObject)Instantiate(rateButtonPrefab);
			rateButton.transform.parent = transform;
			// Replaces the instantiated clone's name with the fixed name "ratePopup".
			rateButton.name = "ratePopup";
		}
		else
		{
			ActivatePopupElements();
		}
	}
	
	void FixedUpdate ()
	{
		// Countdowns drop by a fixed 0.05 per step rather than by elapsed time, so reveal timing
		// follows the fixed-step rate.
		if (state == State.active)
		{
			if (showMedalTimeDelayed)
			{
				showTimeMedalDelayedCountDown -= 0.05f;
				
				// Using <= lets a float remainder at or just below zero still fire after repeated
				// 0.05 subtractions.
				if (showTimeMedalDelayedCountDown <= 0)
				{
					medalTime.renderer.enabled = true;
					// The indices 0 to 3 passed in these calls separate the time, jumps, flips and
					// world-message reveals.
					soundPlayer.PlayNewStarEarnedSound(0);
					showMedalTimeDelayed = false;
					GameObject particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = medalTime.transform;
					particles.transform.localPosition = new Vector3(0f, 1.0f, 0.0f);
				}
			}
			
			if (showMedalJumpsDelayed)
			{
				showJumpsMedalDelayedCountDown -= 0.05f;
				
				if (showJumpsMedalDelayedCountDown <= 0)
				{
					medalJumps.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(1);
					showMedalJumpsDelayed = false;
					
					GameObject particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = medalJumps.transform;
					particles.transform.localPosition = new Vector3(0f, 1.0f, 0.0f);
				}
			}
			
			if (showMedalFlipsDelayed)
			{
				showFlipsMedalDelayedCountDown -= 0.05f;
				
				if (showFlipsMedalDelayedCountDown <= 0)
				{
					medalFlips.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(2);
					showMedalFlipsDelayed = false;
					
					GameObject particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = medalFlips.transform;
					particles.transform.localPosition = new Vector3(0f, 1.0f, 0.0f);
				}
			}
			
			if (showWorldUnlockedDelayed)
			{
				showWorldUnlockedDelayedCountDown -= 0.05f;
				
				if (showWorldUnlockedDelayedCountDown <= 0)
				{
					// The world message gets three particle effects, at x 7.5, 17.5 and 27.5 under
					// the text, instead of one.
					textNewWorldUnlocked.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(3);
					showWorldUnlockedDelayed = false;
					GameObject particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3(17.5f, -2.0f, -1.0f);
					
					particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3(7.5f, -2.0f, -1.0f);
					
					particles = (GameObject)Instantiate(particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3(27.5f, -2.0f, -1.0f);
				}
			}
		}
	}
	
	public void Activate ()
	{
		// The state leaves inactive only when ShowPopupAndChildren runs, so a second call made
		// before the fade callback fires passes this check again.
		if (state == State.inactive)
		{
			// Requires an object named "rootScene" that carries a RootSceneScript.
			GameObject rootScene = GameObject.Find("rootScene");
			RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
			
			FadeController fadeController = rootSceneScript.GetFadeController();
			fadeController.FadeInOut(new FadeController.FadedOut(ShowPopupAndChildren));
		}
	}
}
