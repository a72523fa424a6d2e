/*
 * Checks the outbound links. On the desktop player each menu link is logged as an opened address
 * and reported as one click to the replacement server. On Android the rate and more buttons change
 * with the game's edition, from a store address to native calls logged as Java lines.
 */
using System;
using UnityEngine;
using Xunit;

public class LinkTests
{
	[Fact]
	public void TheMenuLinksOpenTheirPagesAndCountTheClicks()
	{
		Play.WithServer(server =>
		{
			Play.ToMainMenu();
			Assert.Null(Play.Find("menu/rate"));
			Play.Do("click more", "click facebook", "click twitter");
			Assert.True(Play.Logged("OpenURL http://www.studio.example/neonzone/?page=More&platform=other&version=1.3a"));
			Assert.True(Play.Logged("OpenURL http://www.facebook.com/NeonZone"));
			Assert.True(Play.Logged("OpenURL http://twitter.com/example_studio"));
			// The server must receive exactly one click per link, in the order they were clicked.
			Assert.Equal(new[] { "click=more", "click=facebook", "click=twitter" }, server.Clicks.ToArray());

			Host.Start();
			// Unlike the fresh menu above, the rate button is clicked only after level0_15 has a
			// stored value.
			PlayerPrefs.SetFloat("level0_15", 30);
			Play.Do("wait 1.5", "click rate");
			Assert.True(Play.Logged("OPEN App Store or Android Market for rating the demo version"));
			Assert.Contains("click=rate", server.Clicks);
		});
	}

	static void Edition(string edition)
	{
		// Sets the static VERSION_TYPE field of Game, by reflection, to the named member of its
		// nested VersionType enum; an unknown name makes Enum.Parse throw.
		Type.GetType("Game, GameScripts").GetField("VERSION_TYPE").SetValue(null, Enum.Parse(Type.GetType("Game+VersionType, GameScripts"), edition));
	}

	[Fact]
	public void OnAndroidTheLinksFollowTheEditionNookAndKindleThroughTheBridge()
	{
		// The edition is a static field that Host.Start does not reset, so the finally puts it
		// back to DEMO for the tests that follow.
		try
		{
			Host.Start(RuntimePlatform.Android);
			PlayerPrefs.SetFloat("level0_15", 30);
			Play.Do("wait 1.5", "click rate", "click more");
			Assert.True(Play.Logged("OpenURL https://play.google.com/store/apps/details?id=dk.lorvario.neonzonedemo"));
			Assert.True(Play.Logged("platform=android&version=1.3a"));

			Edition("NOOK");
			Play.Do("click rate", "click more");
			Assert.True(Play.Logged("Java: android.content.Intent.putExtra(\"product_details_ean\", \"2940043868626\")"));
			Assert.True(Play.Logged("Java: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)"));
			Assert.True(Play.Logged("MoreGames: opened"));

			Edition("KINDLE");
			Play.Do("click rate");
			Assert.True(Play.Logged("Java: android.net.Uri.parse(\"http://www.amazon.com/gp/mas/dl/android?p=dk.lorvario.amazon.neonzone\")"));
		}
		finally { Edition("DEMO"); }
	}
}
