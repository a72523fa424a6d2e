/*
 * Checks tools that act on save data. The reset button and a ResetGameScript added at runtime in
 * the editor both clear PlayerPrefs keys, and unlock all marks every level and medal. Code checks
 * reach the licence server through the HTTP proxy that Play sets, and help and menu strings pass
 * through Translate.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ResetWipesProgressAndReturnsToTheMenuAlsoWhenAddedInTheEditor()
	{
		Play.ToMainMenu();
		PlayerPrefs.SetInt("levelProgress100", 3);
		Play.Do("click reset", "wait 0.1");
		Assert.False(PlayerPrefs.HasKey("levelProgress100"));
		Play.Do("wait 2");
		Assert.NotNull(Play.Find("menu"));
		Assert.Equal("textLocked", Play.Find("world1/name").renderer.material.name);

		Host.Start(RuntimePlatform.WindowsEditor);
		PlayerPrefs.SetInt("levelProgress100", 3);
		// In the editor the component is expected to reset as soon as it is added, before any
		// click or frame.
		Play.Find("rootScene").AddComponent<ResetGameScript>();
		Assert.False(PlayerPrefs.HasKey("levelProgress100"));
	}

	[Fact]
	public void UnlockAllMarksEveryLevelAndEveryStarEarned()
	{
		Play.ToMainMenu();
		Play.Do("click unlockAll", "wait 2");
		// Nine worlds: world 0 has 16 levels and worlds 1 to 8 have 9 each, 88 levels in all.
		for (int w = 0; w < 9; w++)
		{
			Assert.Equal("name", Play.Find("world" + w + "/name").renderer.material.name);
			for (int l = 0; l < (w == 0 ? 16 : 9); l++)
			{
				string level = "level" + w + "_" + l;
				Assert.True(PersistentData.CurrentLevelHasBeenCompleted(level), level);
				Assert.True(PersistentData.GetHasTimeMedal(level) && PersistentData.GetHasJumpsMedal(level) && PersistentData.GetHasRotateMedal(level), level);
			}
		}
		Assert.Equal(0, PersistentData.NumMissingStarsToUnlockPlasmaWorld());
		Assert.True(PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown());
		Play.Do("click world0", "wait 2");
		Assert.True(Play.Visible("level0_15/medal1_speed"));
		Assert.True(Play.Visible("level0_0/medal3_rotations"));
	}

	[Fact]
	public void CheckCodeAsksTheLicenceServerWhichRefuses()
	{
		// With the proxy on a port where nothing listens, the check fails and logs a warning; with
		// the replacement server the request goes through, but GameUnlocked stays 0.
		Play.NoServer();
		Play.ToBuyScreen();
		VerifyCode.CheckCode("SUMMER");
		Play.Do("wait 0.1");
		Assert.True(Play.Logged("Warning: Failed to check code from Brightforge server!"));

		Play.WithServer(server =>
		{
			Play.ClearLog();
			VerifyCode.CheckCode("SUMMER");
			Play.Do("wait 0.1");
			Assert.False(Play.Logged("Failed to check code"));
			Assert.Equal(0, PlayerPrefs.GetInt("GameUnlocked"));
		});
	}

	[Fact]
	public void TranslateTakesTheLanguageResourcesEnglishColumn()
	{
		Play.ToMainMenu();
		Play.Do("click help", "wait 2");
		Assert.Equal("Tap to drop the ice cube\nand take every pickup", Play.Text("helpText1"));
		Play.Do("click nextPage");
		Assert.Equal("Tilt to turn gravity", Play.Text("helpText2"));
		Assert.Equal("Sound on", Translate.TranslateString("Sound on"));
	}
}
