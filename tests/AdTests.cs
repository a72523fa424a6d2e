/*
 * Plays the game through Play against a replacement ad server, against no server, and against
 * garbage, and checks the house ad. It checks the ad's text and 64-pixel icon, the icon parked
 * after five seconds, the show count kept in PlayerPrefs, and the link opened with its click
 * reported. It also checks that message 7 with a stored count of 3 is not shown, and the warnings
 * logged when fetching or parsing fails.
 */
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Where the icon must rest once the popup is gone; the position is compared exactly.
	/// </summary>
	static readonly Vector3 Parked = new Vector3(1.500937f, -26.73669f, -22f);

	[Fact]
	public void TheHouseAdShowsParksItsIconAndTheIconOpensTheLink()
	{
		Play.WithServer(server =>
		{
			Play.ToMainMenu();
			Play.Do("wait 1");
			Assert.Equal("Another puzzle from the studio", Play.Text("Container/title"));
			Assert.Equal("Slide the blocks home", Play.Text("Container/description"));
			Assert.Equal(64, Play.Find("Container/icon").renderer.material.mainTexture.width);
			Play.Do("wait 5");
			Assert.Equal(Parked, Play.Find("adPopup/icon").transform.position);
			Assert.Equal(1, PlayerPrefs.GetInt("AdController.messageShowCount"));
			Play.Do("click adPopup/icon", "wait 0.1");
			Assert.True(Play.Logged("OpenURL http://samplestudio.example/games/blocks"));
			Assert.Contains("click=adIcon", server.Clicks);

			// Leaving for a world and coming back neither shows the ad again nor raises its show
			// count above 1.
			Play.Do("click world0", "wait 2", "click back", "wait 1");
			Assert.Equal(Parked, Play.Find("adPopup/icon").transform.position);
			Play.Do("wait 4");
			Assert.Equal(string.Empty, Play.Text("Container/title"));
			Assert.Equal(1, PlayerPrefs.GetInt("AdController.messageShowCount"));
		});
	}

	[Fact]
	public void AnAdShownItsNumberOfTimesIsNotShownAgain()
	{
		Play.WithServer(server =>
		{
			Host.Start();
			PlayerPrefs.SetInt("AdController.messageID", 7);
			PlayerPrefs.SetInt("AdController.messageShowCount", 3);
			Play.Do("wait 6");
			Assert.Equal(string.Empty, Play.Text("Container/title"));
			Assert.Null(Play.Find("adPopup/icon"));
		});
	}

	[Fact]
	public void NoServerOrBadJsonGivesAWarningAndNoAd()
	{
		Play.NoServer();
		Play.ToMainMenu();
		Play.Do("wait 3");
		Assert.True(Play.Logged("Warning: Failed to retrieve message from Sample Studio server!"));
		Assert.Null(Play.Find("adPopup/icon"));

		Play.WithGarbage(() =>
		{
			Play.ToMainMenu();
			Play.Do("wait 3");
			Assert.True(Play.Logged("Warning: Failed to parse JSON string!"));
			Assert.Null(Play.Find("adPopup/icon"));
		});
	}
}
