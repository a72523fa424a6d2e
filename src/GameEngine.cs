/*
 * Runs one level. On start it reads the level name from the root scene, works out which scene
 * comes next, and loads the par values for time, jumps and flips. During play it counts elapsed
 * time and pushes current-versus-par stats to the in-game menu each fixed step. The sphere
 * registers through StartTimer and pickups arrive through AddPickupCollected. Completion sets a
 * flag that FixedUpdate turns, after a short delay, into medals, saved progress, at most one
 * unlock message and the level-complete popup, while Death dims the screen and asks the root scene
 * to restart.
 */
using System;
using UnityEngine;

public class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Number of AddPickupCollected calls needed before the level counts as complete.
    /// </summary>
    public int totalPickups = 4;
    private int pickupsCollected = 0;

    private bool loadNewLevel = false;
    /// <summary>
    /// Drained by 0.05 per fixed step once loadNewLevel is set, so from 0.5 it takes roughly ten
    /// fixed steps before the popup is built.
    /// </summary>
    private float loadNewLevelTimer = 0.5f;
    private bool levelCompleted = false;

    /// <summary>
    /// Elapsed play time; it freezes once countTime is cleared at completion, so medals and the
    /// popup use the finishing time.
    /// </summary>
    private float scoreTimer = 0;
    private float startTime = 0;
    private bool countTime = false;
    /// <summary>
    /// Par values from the level's score sheet; each medal needs the player's result at or under
    /// its par.
    /// </summary>
    private int scoreMaxJumps = 0;
    private int scoreMaxFlips = 0;
    private float scoreMaxTime = 0.0f;

    private string nextLevel = String.Empty;

    private SphereController sphereController;
    private IngameMenuController menuController;
    private SoundPlayer soundPlayer;
    private RootSceneScript rootScript;

    private int currentLevel;

    private void Start()
    {
        GameObject menu = GameObject.Find("ingameMenu");
        menuController = (IngameMenuController)menu.GetComponent<IngameMenuController>();
        if (menuController == null)
        {
            Debug.LogError("No menu found...");
        }

        GameObject soundController = GameObject.Find("soundManager");
        soundPlayer = (SoundPlayer)soundController.GetComponent<SoundPlayer>();
        if (soundPlayer == null)
        {
            Debug.LogError("No sound manager found...");
        }

        GameObject root = GameObject.Find("rootScene");
        rootScript = (RootSceneScript)root.GetComponent<RootSceneScript>();

        string levelName = rootScript.GetLevelName();
        // Level names carry the level index after the underscore: "level2_3" gives currentLevel 3,
        // which is shown to the player as 4.
        currentLevel = int.Parse(levelName.Substring(levelName.IndexOf("_") + 1));

        GameObject obj = GameObject.Find("level_number");
        TextMesh text = (TextMesh)obj.GetComponent<TextMesh>();
        text.text = "" + (currentLevel + 1);

        // World 0 has indices up to 15 and the other worlds up to 8. Below those limits the next
        // scene keeps the prefix and adds one to the index ("level2_3" becomes "level2_4");
        // otherwise it falls back to the main menu.
        nextLevel = "mainMenu";
        if ((rootScript.GetCurrentWorldNum() == 0 && currentLevel < 15) || (rootScript.GetCurrentWorldNum() != 0 && currentLevel < 8))
        {
            nextLevel = levelName.Substring(0, levelName.IndexOf("_") + 1) + (currentLevel + 1);
        }
        else
        {
            // On a last level, the buy scene replaces the main menu only when a purchase
            // controller exists, reports no purchase, and the index is at least 15.
            GameObject purchaseController = GameObject.Find("purchaseController");
            if (purchaseController != null)
            {
                PurchaseController purchaseComponent = (PurchaseController)purchaseController.GetComponent<PurchaseController>();
                if (purchaseComponent != null && !purchaseComponent.IsPurchased() && currentLevel >= 15)
                {
                    nextLevel = "buyGameScene";
                }
            }
        }

        ScoreSheetController scoreSheetController = (ScoreSheetController)root.GetComponent<ScoreSheetController>();
        // Sheet columns are read as index 1 time, 2 flips and 3 jumps; a missing sheet leaves
        // every par at zero.
        string[] s = scoreSheetController.GetLevelScoreSheet(rootScript.GetLevelName());
        if (s != null)
        {
            scoreMaxJumps = int.Parse(s[3]);
            scoreMaxFlips = int.Parse(s[2]);
            scoreMaxTime = float.Parse(s[1]);
        }
        else
        {
            Debug.LogError("Score sheet not found!");
        }

        menuController.ShowEarnedMedals(PersistentData.GetHasTimeMedal(rootScript.GetLevelName()),
                                        PersistentData.GetHasJumpsMedal(rootScript.GetLevelName()),
                                        PersistentData.GetHasRotateMedal(rootScript.GetLevelName()));
    }

    public string NextLevel()
    {
        return nextLevel;
    }

    /// <summary>
    /// Starts the clock and stores the sphere that FixedUpdate's medal checks and Death later read,
    /// so it must run before either of them needs the sphere.
    /// </summary>
    public void StartTimer(SphereController sController)
    {
        countTime = true;
        startTime = Time.time;
        sphereController = sController;
    }
 
    public void AddPickupCollected()
    {
        soundPlayer.PlayNewPickupSound();
        pickupsCollected++;
        // Uses >= so a count past the total still completes the level; levelCompleted keeps extra
        // pickups from starting the sequence again.
        if (pickupsCollected >= totalPickups && !levelCompleted)
        {
            soundPlayer.PlayPickupSoundLevelComplete();
            // Completion work is handed to FixedUpdate through loadNewLevel, and clearing
            // countTime freezes scoreTimer at the finishing time.
            loadNewLevel = true;
            levelCompleted = true;
            countTime = false;

            Tracker.LogEvent("Level complete", "name", rootScript.GetLevelName());

            ScreenDimController dimController = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
            dimController.Dim(true);

            //Destroy the warning message (if visible)
            GameObject textWarning = GameObject.Find("textWarningFading");
            if (textWarning != null)
            {
                GameObject.Destroy(textWarning);
            }
        }
    }

    private void FixedUpdate()
    {
        if (menuController != null)
        {

            if (sphereController != null)
            {
                menuController.SetStats(
                                           scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
                                           (String.Empty) + sphereController.GetJumpCount() + " / " + scoreMaxJumps,
                                           (String.Empty) + sphereController.GetRotationCount() + " / " + scoreMaxFlips
                                       );
            }
            else
            {
                 // Before StartTimer the sphere is unknown, so jumps and flips show as 0 against
                 // their par.
                 menuController.SetStats(
                                           scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
                                           (String.Empty) + 0 + " / " + scoreMaxJumps,
                                           (String.Empty) + 0 + " / " + scoreMaxFlips
                                       );
            }
        }

        if (countTime)
        {
            scoreTimer = Time.time - startTime;
        }

        if (loadNewLevel)
        {
            loadNewLevelTimer -= 0.05f;
            if (loadNewLevelTimer < 0.0f)
            {
                GameObject levelCompleteGameObject = GameObject.Find("levelCompletePopup");
                LevelCompleteScript levelComplete = (LevelCompleteScript)levelCompleteGameObject.GetComponent<LevelCompleteScript>();

                // Truncates to one decimal to match the displayed time: 12.37 becomes (int)123.7 /
                // 10 = 12.3, so a par of 12.3 still earns the medal.
                float rightNumDigitTime = ((int)(scoreTimer * 10.0f)) / 10.0f;

                // A medal already saved is just shown. Otherwise it is saved, logged and shown
                // with a delay when the result is at or under par.
                if (PersistentData.GetHasTimeMedal(rootScript.GetLevelName()))
                {
                    levelComplete.ShowTimeMedal();
                }
                else
                {
                    if (scoreMaxTime >= rightNumDigitTime)
                    {
                        PersistentData.SetHasTimeMedal(rootScript.GetLevelName());
                        levelComplete.ShowTimeMedalDelayed();
                        Tracker.LogEvent("Achievement - time", "name", rootScript.GetLevelName());
                    }
                }
                if (PersistentData.GetHasJumpsMedal(rootScript.GetLevelName()))
                {
                    levelComplete.ShowJumpsMedal();
                }
                else
                {
                    // Equal or fewer jumps than par earns the medal, e.g. 5 jumps against a par of
                    // 6.
                    if (scoreMaxJumps >= sphereController.GetJumpCount())
                    {
                        PersistentData.SetHasMinJumpsMedal(rootScript.GetLevelName());
                        levelComplete.ShowJumpsMedalDelayed();
                        Tracker.LogEvent("Achievement - jump", "name", rootScript.GetLevelName());
                    }
                }
                if (PersistentData.GetHasRotateMedal(rootScript.GetLevelName()))
                {
                    levelComplete.ShowFlipsMedal();
                }
                else
                {
                    if (scoreMaxFlips >= sphereController.GetRotationCount())
                    {
                        PersistentData.SetHasMinRotateMedal(rootScript.GetLevelName());
                        levelComplete.ShowFlipsMedalDelayed();
                        Tracker.LogEvent("Achievement - turn", "name", rootScript.GetLevelName());
                    }
                }

                // Read before SetLevelCompleted, so it tells whether the level was finished on an
                // earlier run; the !currentLevelCompleted checks below therefore fire only on a
                // first completion.
                bool currentLevelCompleted = PersistentData.CurrentLevelHasBeenCompleted(rootScript.GetLevelName());
                bool hasUnlockedNewWorld = PersistentData.SetLevelCompleted(rootScript.GetLevelName(), scoreTimer);
                // This is an else-if chain, so at most one unlock or congratulation message is
                // shown per completion, in this priority order.
                if (hasUnlockedNewWorld)
                {
                    levelComplete.ShowNewWorldUnlockedMessage();
                }
                else if (PersistentData.AllRegularLevelsHaveBeenCompleted() && rootScript.GetCurrentWorldNum() < 7 && !currentLevelCompleted)
                {
                    levelComplete.ShowSecretWorldUnlockedMessage();
                    Tracker.LogEvent("Unlock world", "name", "world7");
                }
                else if (rootScript.GetLevelName() == "level6_8" && !currentLevelCompleted)
                {
                    levelComplete.ShowCompleteAllLevelsToUnlockSecretWorldMessage();
                } else
                if (PersistentData.CurrentLevelHasBeenCompleted("level7_8") && PersistentData.NumMissingStarsToUnlockPlasmaWorld() <= 0 && !PersistentData.GetPlasmaUlockedPopupShown())
                {
                    // Recording the popup as shown makes the GetPlasmaUlockedPopupShown check fail
                    // on later completions, so this branch runs once.
                    PersistentData.UnlockNewWorld(8);
                    PersistentData.SetPlasmaUnlockedPopupShown();
                    Tracker.LogEvent("Unlock world", "name", "world8");

                    levelComplete.ShowPlasmaWorldUnlockedMessage();
                }
                else if (rootScript.GetLevelName() == "level7_8" && !currentLevelCompleted)
                {
                    levelComplete.ShowUnlockPlasmaWorldMessage();
                    
                } else
                if (rootScript.GetLevelName() == "level8_8" && !currentLevelCompleted)
                {
                    levelComplete.ShowAllLevelsCompletedMessage();
                    Tracker.LogEvent("Achievement - all levels complete");
                }
                else if (PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown())
                {
                    levelComplete.ShowAllStarsAchievedMessage();
                    Tracker.LogEvent("Achievement - all achievements complete");
                }

                // The popup gets the same current / par strings as the in-game stats, built from
                // the frozen finishing time.
                levelComplete.SetStatistics(
                                           scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
                                           "" + sphereController.GetJumpCount() + " / " + scoreMaxJumps,
                                           "" + sphereController.GetRotationCount() + " / " + scoreMaxFlips
                                       );
                levelComplete.SetLevelCompleteNumber(currentLevel + 1);
                levelComplete.Activate();

                // Cleared so the popup is built only once per completion.
                loadNewLevel = false;
            }
        }
    }

    public bool LevelCompleted()
    {
        return levelCompleted;
    }

    public void Death()
    {
        // The first call marks the sphere dead before restarting, so repeated calls during the
        // same death do nothing. Relies on StartTimer having supplied the sphere.
        if (!sphereController.IsDeath())
        {
            Tracker.LogEvent("Level died", "name", rootScript.GetLevelName());

            ScreenDimController dimController = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
            dimController.Dim(true);

            sphereController.SetIsDeath();

            soundPlayer.PlayHeroDieSound();
            rootScript.RestartLevel();
        }
    }
}
