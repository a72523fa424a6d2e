/*
 * Checks buying on each platform the tests choose. A desktop tells the player to run on device. On
 * Android the store answers unpaid unless a product is marked owned for the test. The licence
 * check reports an unreachable or unreadable server, a promo code typed on the keyboard brings the
 * server's refusal, and the buy text names the device's store.
 */
using UnityEngine;
using Xunit;

public class BuyTests
{
	[Fact]
	public void OnADesktopTheBuyButtonEndsInRunOnDevice()
	{
		Play.WithServer(server =>
		{
			Play.ToMainMenu();
			Play.Do("click buy", "wait 2.1");
			Assert.Equal("You have to run on device to purchase", Play.Text("notificationText"));
			Assert.Contains("click=buy", server.Clicks);
			Assert.Equal(0, PlayerPrefs.GetInt("PurchasedFullGame"));
		});
	}

	[Fact]
	public void OnAndroidTheStoreAnswersUnpaidUnlessItHoldsTheProduct()
	{
		Play.WithServer(server =>
		{
			Play.ToMainMenu(RuntimePlatform.Android);
			// Without an owned product the notice says unpaid, the spinner is gone and the buy
			// button stays.
			Play.Do("click buy", "wait 3.2");
			Assert.Equal("Purchase not completed.", Play.Text("notificationText"));
			Assert.Null(Play.Find("spinner(Clone)"));
			Assert.NotNull(Play.Find("menu/buy"));

			// The owned product is forgotten in finally, so a failed assertion cannot leave it
			// owned for later tests.
			GoogleIAB.OwnProductForTest("full_game");
			try
			{
				Play.ToMainMenu(RuntimePlatform.Android);
				Play.Do("click buy", "wait 4.2");
				Assert.Equal("Purchase restored.", Play.Text("notificationText"));
				Assert.Equal(1, PlayerPrefs.GetInt("PurchasedFullGame"));
				Assert.NotNull(Play.Find("menu/unlockAll"));
				Assert.Null(Play.Find("menu/buy"));
			}
			finally { GoogleIAB.ForgetOwnedProductsForTest(); }
		});
	}

	[Fact]
	public void WithoutAServerOrWithAnUnreadableAnswerTheLicenceCheckSaysSo()
	{
		Play.NoServer();
		Play.ToMainMenu(RuntimePlatform.Android);
		Play.Do("wait 2.5", "click buy", "wait 2.1");
		Assert.Equal("Cannot reach license server", Play.Text("notificationText"));

		Play.WithGarbage(() =>
		{
			Play.ToMainMenu(RuntimePlatform.Android);
			Play.Do("wait 4", "click buy", "wait 2.1");
			Assert.Equal("Server response invalid", Play.Text("notificationText"));
		});
	}

	[Fact]
	public void APromoCodeTypedOnTheBuyScreenBringsTheServersRefusal()
	{
		Play.WithServer(server =>
		{
			Play.ToBuyScreen(RuntimePlatform.Android);
			Play.Do("click promoCode");
			Assert.True(Play.Logged("Keyboard opened"));
			Play.Do("type SUMMER", "wait 2.2");
			Assert.Equal("SUMMER", Play.Text("promoCode"));
			Assert.Equal(ReplacementServer.Refusal, Play.Text("notificationText"));
			Assert.Equal(0, PlayerPrefs.GetInt("PurchasedFullGame"));
		});
	}

	[Fact]
	public void TheBuyScreensTextFollowsTheDevice()
	{
		Play.ToBuyScreen();
		Assert.EndsWith("in the\nAndroid Market.", Play.Text("buyText"));
		Play.ToBuyScreen(RuntimePlatform.IPhonePlayer);
		Assert.EndsWith("on the\nApp Store.", Play.Text("buyText"));
	}
}
