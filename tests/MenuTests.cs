/*
 * Covers the world and level select menus: entering an unlocked world, the notice a locked world
 * shows, the animation of a newly unlocked world, the next and previous world buttons, and which
 * levels open. Each test either reaches a screen through Play's helpers or restarts the host and
 * seeds PlayerPrefs before the 1.5 second wait that shows the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Path of the on-screen notification text, where a locked world explains what it needs.
	/// </summary>
	const string Note = "rootScene/notification/notificationText";

	[Fact]
	public void AnUnlockedWorldLeadsToItsLevelSelectAndIsLitAfterwards()
	{
		Play.ToMainMenu();
		Play.Do("click world0", "wait 2");
		Assert.NotNull(Play.Find("level0_15"));
		Assert.Null(Play.Find("mainMenu"));
		Play.Do("click back", "wait 2");
		Assert.True(Play.Visible("world0/hilite"));
		Assert.False(Play.Visible("world1/hilite"));
	}

	[Fact]
	public void LockedWorldsTellWhatUnlocksThem()
	{
		Host.Start();
		// Only one level score and one medal are seeded, so world 8's notice counts what is still
		// missing from that small state.
		PlayerPrefs.SetFloat("level7_8", 30);
		PersistentData.SetHasTimeMedal("level0_0");
		Play.Do("wait 1.5", "click world3", "wait 0.1");
		Assert.Equal("Complete previous world to unlock", Play.Text(Note));
		Play.Do("click world7", "wait 0.1");
		Assert.Equal("Complete ALL levels to unlock", Play.Text(Note));
		Play.Do("click world8", "wait 0.1");
		Assert.Equal("Earn 161 more rewards to unlock", Play.Text(Note));
		Assert.NotNull(Play.Find("mainMenu"));
	}

	[Fact]
	public void ANewlyUnlockedWorldPlaysItsAnimation()
	{
		Play.ToLevel(0, 15);
		PlayerPrefs.SetInt("levelProgress0", 14);
		// At(0, 10) is the screen point 300 616.67; a click there followed by a 3 second wait
		// brings up the end-of-level popup.
		Play.Do("click " + Play.At(0, 10), "wait 3", "click popupBackToWorld", "wait 2", "click back", "wait 1.7");
		Assert.True(Play.Find("world1").animation.isPlaying);
		Assert.Equal("name", Play.Find("world1/name").renderer.material.name);
		Assert.False(Play.Find("world0").animation.isPlaying);
		// The unlock sound and the particles are checked one second after the animation has
		// started.
		Play.Do("wait 1");
		Assert.Equal("worldUnlocked", Play.Find("soundManager").audio.playedClips.Last().name);
		Assert.NotNull(Play.Find("world1/particles(Clone)"));
	}

	[Fact]
	public void NextAndPreviousWorldButtonsOnlyOnceBoughtAndUnlocked()
	{
		Play.ToLevel(1, 0);
		Play.Do("click backToWorld", "wait 0.1", "click pause", "click backToWorld", "wait 2");
		// In the demo no next-world button shows, even with world 1 open; the previous-world
		// button leads back and records world 0 as the last selected.
		Assert.Null(Play.Find("nextWorld"));
		Play.Do("click prevWorld", "wait 2");
		Assert.NotNull(Play.Find("level0_15"));
		Assert.True(PlayerPrefs.GetInt("lastSelectedWorld") == 0);

		Host.Start();
		PlayerPrefs.SetInt("PurchasedFullGame", 1);
		PlayerPrefs.SetInt("levelProgress100", 1);
		Play.Do("wait 1.5", "click world0", "wait 2", "click nextWorld", "wait 2");
		Assert.NotNull(Play.Find("level1_8"));
	}

	[Fact]
	public void OpenLevelsLoadAndAreRememberedLockedOnesDoNot()
	{
		Host.Start();
		PlayerPrefs.SetInt("levelProgress0", 2);
		PlayerPrefs.SetFloat("level0_0", 3);
		PersistentData.SetHasTimeMedal("level0_0");
		Play.Do("wait 1.5", "click world0", "wait 2");
		Assert.True(Play.Visible("level0_0/medal1_speed"));
		Assert.False(Play.Visible("level0_0/medal2_jumps"));
		Assert.Equal("levelUnlocked", Play.Find("level0_2").renderer.material.mainTexture.name);
		Assert.Equal("levelLocked", Play.Find("level0_3").renderer.material.mainTexture.name);
		Assert.Equal("textLocked", Play.Find("level0_3/number").renderer.material.name);
		// level0_3 lies past progress 2 and is locked, so the click leaves the select screen in
		// place; level0_2 opens and shows 3, one more than its index.
		Play.Do("click level0_3", "wait 2");
		Assert.NotNull(Play.Find("world0"));
		Play.Do("click level0_2", "wait 2");
		Assert.Equal("3", Play.Text("level_number"));
		Play.Do("click pause", "click backToWorld", "wait 2");
		Assert.True(Play.Visible("level0_2/hilite"));
	}
}
