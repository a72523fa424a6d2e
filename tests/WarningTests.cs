/*
 * Checks the warning for an Android device lying flat: it appears between 3.4 and 3.9 seconds,
 * pauses the game until play is pressed, and is counted in PersistentData.
 */
using UnityEngine;
using Xunit;

public class WarningTests
{
	[Fact]
	public void ADeviceLyingFlatPausesWithAWarningUntilPlayIsPressed()
	{
		Play.ToLevel(0, 0, RuntimePlatform.Android);
		Play.Do("tilt 0 0 -1", "wait 3.4");
		Assert.False(Play.Visible("textWarningFading"));
		Play.Do("wait 0.5");
		Assert.True(Play.Visible("textWarningFading"));
		Assert.True(Play.Visible("play"));
		Assert.Equal(0, Time.timeScale);
		Play.Do("tilt 0 -1 0", "wait 0.1", "click play", "wait 0.5");
		Assert.Null(Play.Find("textWarningFading"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PersistentData.GetWarningShownCount());
	}

	[Fact]
	public void AfterThreeShowingsTheWarningNoLongerAppears()
	{
		Host.Start(RuntimePlatform.Android);
		// After three recorded showings the warning no longer appears, so lying flat for 4 seconds
		// leaves play running.
		PersistentData.IncreaseWarningShownCount();
		PersistentData.IncreaseWarningShownCount();
		PersistentData.IncreaseWarningShownCount();
		PlayerPrefs.SetInt("levelProgress0", 0);
		Play.Do("wait 1.5", "click world0", "wait 2", "click level0_0", "wait 2", "tilt 0 0 -1", "wait 4");
		Assert.Null(Play.Find("textWarningFading"));
		Assert.Equal(1, Time.timeScale);
	}
}
