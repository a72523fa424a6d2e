/*
 * Checks the in-level pause. Time scale drops to zero, the point light dims from 8 to 3, the menu
 * slides in and the pause icon switches. On Android escape toggles the pause, and the restart,
 * skip, back and next level buttons each act from the paused menu.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void PauseStopsTimeDimsTheLightsAndBringsTheMenuIn()
	{
		Play.ToLevel(0, 0);
		Play.Do("click pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, Play.Find("Point light").GetComponent<Light>().intensity);
		Assert.Equal(-4.044116f, Play.Find("restart").transform.localPosition.z);
		Assert.Equal("playIcon", Play.Find("pause").renderer.material.mainTexture.name);
		// nextLevel stays hidden while the current level has not been completed.
		Assert.False(Play.Visible("nextLevel"));
		Play.Do("click pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(8, Play.Find("Point light").GetComponent<Light>().intensity);
		Assert.Equal(1.489f, Play.Find("restart").transform.localPosition.z);
	}

	[Fact]
	public void EscapeTogglesPauseOnAndroidAndTheMenuButtonsAct()
	{
		Play.ToLevel(0, 2, RuntimePlatform.Android);
		Play.Do("key escape");
		Assert.Equal(0, Time.timeScale);
		Play.Do("key escape");
		Assert.Equal(1, Time.timeScale);
		Play.Do("click pause", "click restart", "wait 2");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Play.Find("iceCubeGenerator"));
		Play.Do("click pause", "click skip", "wait 0.2");
		Assert.True(Play.Visible("skipPopup(Clone)"));
		// With the skip popup open, escape closes only the popup and the game stays paused.
		Play.Do("key escape", "wait 0.1");
		Assert.Null(Play.Find("skipPopup(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Play.Do("click backToWorld", "wait 2");
		Assert.NotNull(Play.Find("level0_15"));
	}

	[Fact]
	public void NextLevelShowsInTheMenuOnceTheLevelIsCompleted()
	{
		Play.ToLevel(0, 0);
		// Progress 1 marks level 0 as done; restarting reloads the level, so the pause menu now
		// offers nextLevel.
		PlayerPrefs.SetInt("levelProgress0", 1);
		Play.Do("click pause", "click restart", "wait 2", "click pause");
		Assert.True(Play.Visible("nextLevel"));
		Play.Do("click nextLevel", "wait 2");
		Assert.Equal("2", Play.Text("level_number"));
	}
}
