/*
 * Plays levels by clicking at points from Play.At and checks what finishing brings. It checks the
 * popup's title, jump count, medals and saved progress, and the world map's textures and medal
 * afterwards. It also covers the restart and next-level buttons, a world's last level unlocking
 * the next world, the special congratulations screen before the normal popup, and the death zone,
 * which restarts a level only while it is unfinished.
 */
using UnityEngine;
using Xunit;

public class CompleteLevelTests
{
	[Fact]
	public void TakingTheLastPickupOpensThePopupWithStatsMedalsAndProgress()
	{
		Play.ToLevel(0, 0);
		Play.Do("click " + Play.At(0, 10), "wait 5");
		Assert.Equal("Level 1 complete", Play.Text("textLevelComplete"));
		Assert.Equal("0 / 1", Play.Text("textJumps"));
		Assert.True(Play.Visible("medalTime") && Play.Visible("medalJumps") && Play.Visible("medalFlips"));
		Assert.True(PersistentData.GetHasTimeMedal("level0_0") && PersistentData.GetHasJumpsMedal("level0_0"));
		Assert.Equal(1, PersistentData.GetLevelCompleted(0));
		Assert.Null(Play.Find("iceCube"));
		// The saved time must stay the same after the level is done, so a later wait leaves it
		// unchanged.
		float time = PlayerPrefs.GetFloat("level0_0");
		Play.Do("wait 2");
		Assert.Equal(time, PlayerPrefs.GetFloat("level0_0"));

		Play.Do("click popupBackToWorld", "wait 2");
		Assert.Equal("levelCompleted", Play.Find("level0_0").renderer.material.mainTexture.name);
		Assert.True(Play.Visible("level0_0/medal3_rotations"));
		Assert.Equal("levelUnlocked", Play.Find("level0_1").renderer.material.mainTexture.name);
	}

	[Fact]
	public void ThePopupButtonsLeadToTheNextLevelAndRestart()
	{
		Play.ToLevel(0, 3);
		Play.Do("click " + Play.At(0, 10), "wait 3", "click popupRestart", "wait 2");
		Assert.NotNull(Play.Find("iceCubeGenerator"));
		Assert.Equal("4", Play.Text("level_number"));
		Play.Do("click " + Play.At(0, 10), "wait 3", "click popupNextLevel", "wait 2");
		Assert.Equal("5", Play.Text("level_number"));
		Assert.True(PersistentData.IsLastSelectedLevel(4));
	}

	[Fact]
	public void AWorldsLastLevelOpensTheNextWorld()
	{
		Play.ToLevel(2, 8);
		// Stored progress for world 2 is set to 7 before its last level is finished; finishing
		// that level then unlocks world 3.
		PlayerPrefs.SetInt("levelProgress2", 7);
		Play.Do("click " + Play.At(0, 10), "wait 5");
		Assert.True(Play.Visible("textNewWorldUnlocked"));
		Assert.True(PersistentData.IsWorldUnlocked(3));
		// Past a world's last level, the next level is the main menu.
		Assert.Equal("mainMenu", ((GameEngine)Object.FindObjectOfType(typeof(GameEngine))).NextLevel());
	}

	[Fact]
	public void TheSpecialCongratsScreenLeadsToTheNormalPopup()
	{
		Play.ToLevel(6, 8);
		Play.Do("click " + Play.At(0, 10), "wait 3");
		Assert.Equal("YOU COMPLETED\nRADON", Play.Text("congratsHeader"));
		Assert.Equal("Complete all the levels to\nunlock the next world!", Play.Text("textNewWorldUnlocked"));
		Assert.False(Play.Visible("popupRestart"));
		Play.Do("click congratsNext(Clone)", "wait 0.1");
		Assert.Null(Play.Find("congratsHeader"));
		Assert.True(Play.Visible("popupRestart"));
		Play.Do("wait 6");
		Assert.True(Play.Visible("textNewWorldUnlocked"));
	}

	[Fact]
	public void EnteringTheDeathZoneRestartsTheLevelButNotOnceItIsComplete()
	{
		Play.ToLevel(0, 0);
		Play.Do("click " + Play.At(8, 0), "wait 1", "mouse 40", "wait 2");
		Assert.True(Play.Logged("Level died name=level0_0"));
		Assert.NotNull(Play.Find("iceCubeGenerator"));

		Play.Do("scroll 0.8", "click " + Play.At(0, 10), "wait 0.9");
		Assert.True(Play.Logged("Level complete name=level0_0"));
		Play.ClearLog();
		// Putting the finished cube into the death zone by hand must log no death.
		Play.Find("iceCube").transform.position = new Vector3(14, -17.5f, -24);
		Play.Do("wait 0.1");
		Assert.False(Play.Logged("Level died"));
	}
}
