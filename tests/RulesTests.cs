/*
 * Checks the game's rules through PersistentData and full play. It covers medals against a level's
 * targets, progress that counts each level once and unlocks worlds in order, the demo's buy screen
 * after world 0's last level, and the milestone header shown when a level is completed. Several
 * steps restart the host and seed PlayerPrefs to reach a state directly.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void MedalsNeedTheTargetsWithTheTimeCutToATenth()
	{
		Play.ToLevel(1, 0);
		Play.Do("click " + Play.At(0, 10), "wait 5");
		// A time of 0.6 against a 0.6 target still earns the medal once the time is cut to a
		// tenth.
		Assert.Equal("0.6 / 0.6", Play.Text("textTime"));
		Assert.True(PersistentData.GetHasTimeMedal("level1_0"));
		Assert.True(PersistentData.GetHasJumpsMedal("level1_0") && PersistentData.GetHasRotateMedal("level1_0"));

		Play.ToLevel(2, 0);
		Play.Do("click " + Play.At(0, 10), "wait 5");
		Assert.False(PersistentData.GetHasTimeMedal("level2_0"));
		Assert.False(Play.Visible("medalTime"));
		Assert.True(Play.Visible("medalJumps"));
	}

	[Fact]
	public void ProgressCountsEachLevelOnceAndTheWorldsUnlockInTurn()
	{
		Host.Start();
		// Completing levels 0 to 13 never returns true; completing level0_3 again does not raise
		// the count and keeps the lower time, 4 over the earlier 9, and a later 6 does not replace
		// it.
		for (int l = 0; l < 14; l++) Assert.False(PersistentData.SetLevelCompleted("level0_" + l, 9));
		Assert.False(PersistentData.SetLevelCompleted("level0_3", 4));
		Assert.Equal(14, PersistentData.GetLevelCompleted(0));
		Assert.Equal(4, PersistentData.GetTimeScore("level0_3"));
		PersistentData.SetLevelCompleted("level0_3", 6);
		Assert.Equal(4, PersistentData.GetTimeScore("level0_3"));
		Assert.False(PersistentData.IsWorldUnlocked(1));
		// The fifteenth completion, level0_14, returns true as world 1 unlocks; level0_15 then
		// returns false.
		Assert.True(PersistentData.SetLevelCompleted("level0_14", 9));
		Assert.False(PersistentData.SetLevelCompleted("level0_15", 9));
		Assert.True(PersistentData.IsWorldUnlocked(1) && !PersistentData.IsWorldUnlocked(2));

		for (int w = 1; w < 7; w++)
			for (int l = 0; l < 9; l++)
				Assert.Equal(l == 7 && w < 6, PersistentData.SetLevelCompleted("level" + w + "_" + l, 9));
		Assert.False(PersistentData.IsWorldUnlocked(7));
		Assert.True(PersistentData.AllRegularLevelsHaveBeenCompleted());
		Assert.True(PersistentData.IsWorldUnlocked(7) && !PersistentData.IsWorldUnlocked(8));
	}

	[Fact]
	public void AfterWorldZerosLastLevelTheDemoGoesToTheBuyScreen()
	{
		Play.ToBuyScreen();
		Assert.NotNull(Play.Find("buyText"));

		Host.Start();
		PlayerPrefs.SetInt("PurchasedFullGame", 1);
		PlayerPrefs.SetInt("levelProgress0", 15);
		Play.Do("wait 1.5", "click world0", "wait 2", "click level0_15", "wait 2");
		// With the game bought, world 0's last level leads to the main menu instead of the buy
		// screen.
		Assert.Equal("mainMenu", ((GameEngine)Object.FindObjectOfType(typeof(GameEngine))).NextLevel());
	}

	static string Complete(int world, int level)
	{
		// Plays a level from the main menu, taps At(0, 10) and, 3 seconds later, returns the
		// congrats header.
		Play.Do("wait 1.5", "click world" + world, "wait 2", "click level" + world + "_" + level, "wait 2", "click " + Play.At(0, 10), "wait 3");
		return Play.Text("congratsHeader");
	}

	[Fact]
	public void OneMilestoneMessageAtATimeInTheirOrder()
	{
		Host.Start();
		for (int w = 0; w < 7; w++)
			for (int l = 0; l < (w == 0 ? 16 : 9); l++)
				if (w != 6 || l != 7) PlayerPrefs.SetFloat("level" + w + "_" + l, 9);
		PlayerPrefs.SetInt("levelProgress100", 6);
		PlayerPrefs.SetInt("levelProgress6", 7);
		Assert.Equal("UNUNOCTIUM", Complete(6, 7));
		Assert.Equal("Secret world unlocked!", Play.Text("textNewWorldUnlocked"));

		Host.Start();
		PlayerPrefs.SetInt("levelProgress100", 8);
		PlayerPrefs.SetInt("levelProgress8", 8);
		Assert.Equal("ALL LEVELS\nCOMPLETE", Complete(8, 8));

		Host.Start();
		PersistentData.SetAllLevelsCompleted();
		PersistentData.SetAllStarsHaveBeenEarned();
		Assert.Equal("PLASMA", Complete(1, 0));
		Assert.True(PersistentData.GetPlasmaUlockedPopupShown());
		Play.Do("click congratsNext(Clone)", "wait 0.1", "click popupRestart", "wait 2", "click " + Play.At(0, 10), "wait 3");
		Assert.Equal("GAME COMPLETE", Play.Text("congratsHeader"));
		Assert.Equal("All stars earned!", Play.Text("textNewWorldUnlocked"));
	}
}
