/*
 * Checks start-up: the splash shows and an analytics session is logged after the first frame, and
 * the main menu follows 1.5 seconds later with only world 0 lit. The menu has the buy button in
 * the demo, and unlock all without buy once the game is bought.
 */
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void StartsTheSessionAndShowsTheMainMenuAfterTheSplash()
	{
		Play.Start();
		Assert.NotNull(Play.Find("splash"));
		Assert.True(Play.Logged("Flurry: start session YOUR_FLURRY_KEY_DEMO"));
		Play.Do("wait 1.5");
		Assert.Null(Play.Find("splash"));
		Assert.Equal("name", Play.Find("world0/name").renderer.material.name);
		for (int w = 1; w < 9; w++)
			Assert.Equal("textLocked", Play.Find("world" + w + "/name").renderer.material.name);
	}

	[Fact]
	public void TheDemoMenuHasTheBuyButton()
	{
		Play.ToMainMenu();
		Assert.Equal("mainMenu", Play.Find("menu").transform.parent.name);
		Assert.NotNull(Play.Find("menu/buy"));
	}

	[Fact]
	public void TheFullMenuOnceTheGameIsBought()
	{
		Host.Start();
		PlayerPrefs.SetInt("PurchasedFullGame", 1);
		Play.Do("wait 1.5");
		Assert.NotNull(Play.Find("menu/unlockAll"));
		Assert.Null(Play.Find("menu/buy"));
	}
}
