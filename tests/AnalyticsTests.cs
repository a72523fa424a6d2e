/*
 * Checks the logged analytics calls: a session starts at the main menu and on unpausing, ends on
 * pausing and quitting, and the sound button logs a switch and a click event.
 */
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void SessionsFollowTheAppAndTheGamesEventsAreLogged()
	{
		Play.ToMainMenu();
		Assert.True(Play.Logged("Flurry: start session YOUR_FLURRY_KEY_DEMO"));
		Play.ClearLog();
		Play.Do("pause on");
		Assert.True(Play.Logged("Flurry: end session"));
		Play.Do("pause off");
		Assert.True(Play.Logged("Flurry: start session YOUR_FLURRY_KEY_DEMO"));
		Play.Do("click sound");
		Assert.True(Play.Logged("Flurry: event Switch sound"));
		Assert.True(Play.Logged("Flurry: event Click name=sound"));
		Play.ClearLog();
		Play.Do("quit");
		Assert.True(Play.Logged("Flurry: end session"));
	}
}
