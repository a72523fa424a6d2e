/*
 * Drives the help screen through the Play helper: paging with the next and previous buttons, which
 * hide at the first and last pages, going back to the main menu, and a shorter page set once the
 * full game is bought.
 */
using UnityEngine;
using Xunit;

public class HelpTests
{
	static bool Page(int n) { return Play.Find("helpPage" + n) != null; }

	[Fact]
	public void PagesGoForwardAndBackWithTheButtonsHiddenAtTheEnds()
	{
		Play.ToMainMenu();
		Play.Do("click help", "wait 2");
		Assert.True(Page(1) && !Page(2));
		Assert.False(Play.Visible("prevPage"));
		// On page 1 the prevPage click is expected to do nothing, so the three nextPage clicks
		// land on page 4, the last page here.
		Play.Do("click prevPage", "click nextPage", "click nextPage", "click nextPage");
		Assert.True(Page(4) && !Page(3));
		Assert.False(Play.Visible("nextPage") || Play.Visible("nextPageLabel"));
		Assert.True(Play.Visible("prevPage"));
		Play.Do("click nextPage", "click prevPage");
		Assert.True(Page(3) && !Page(4));
		Assert.True(Play.Visible("nextPage"));
		Play.Do("click back", "wait 2");
		Assert.NotNull(Play.Find("mainMenu"));
	}

	[Fact]
	public void TheLastPageIsDroppedOnceBoughtAndEscapeReturnsOnAndroid()
	{
		Host.Start(RuntimePlatform.Android);
		PlayerPrefs.SetInt("PurchasedFullGame", 1);
		Play.Do("wait 1.5", "click help", "wait 2", "click nextPage", "click nextPage", "click nextPage");
		Assert.True(Page(3));
		Assert.False(Play.Visible("nextPage"));
		Play.Do("key escape", "wait 2");
		Assert.NotNull(Play.Find("mainMenu"));
	}
}
