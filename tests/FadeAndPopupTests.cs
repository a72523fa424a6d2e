/*
 * Checks the fade and the popups. A scene change fades in a blocker that swallows clicks until it
 * clears. A popup stops time while shown and restarts it when hidden, Escape opens and closes the
 * skip popup, and the buy-tokens popup calls back and removes itself when the app regains focus.
 */
using UnityEngine;
using Xunit;

public class FadeAndPopupTests
{
	[Fact]
	public void SceneChangesFadeBehindAClickBlocker()
	{
		Play.ToMainMenu();
		Play.Do("click world0", "wait 0.1");
		Assert.True(Play.Visible("fade"));
		// This click lands while the fade still shows, so world 7 stays locked.
		Play.Do("click unlockAll", "wait 2");
		Assert.NotNull(Play.Find("level0_0"));
		Assert.False(PersistentData.IsWorldUnlocked(7));
		Assert.False(Play.Visible("fade"));
		RootSceneScript root = Play.Find("rootScene").GetComponent<RootSceneScript>();
		root.GetFadeController().FadeOut();
		Assert.True(Play.Visible("fade"));
		Play.Do("wait 2");
		Assert.False(Play.Visible("fade") || root.IsFading());
	}

	/// <summary>
	/// Makes a fresh skip popup on an Android level, from the prefab that the skip button holds.
	/// </summary>
	static PopupController SkipPopup()
	{
		Play.ToLevel(0, 0, RuntimePlatform.Android);
		PopupController popup = Play.Find("skip").GetComponent<ClickableButtonAskSkip>().skipLevelPopupPrefab.GetComponent<PopupController>();
		return ((GameObject)Object.Instantiate(popup.gameObject)).GetComponent<PopupController>();
	}

	[Fact]
	public void APopupFadesInPausingAndOutResumingAndShowsAndHides()
	{
		PopupController popup = SkipPopup();
		bool fadedIn = false;
		popup.AfterFadeIn = () => fadedIn = true;
		popup.FadeIn();
		Assert.Equal(0, Time.timeScale);
		Play.Do("wait 0.2");
		Assert.True(fadedIn && Play.Find("skipText").active);
		popup.FadeOut();
		Play.Do("wait 0.2");
		Assert.False(popup.renderer.enabled);
		Assert.Equal(1, Time.timeScale);
		popup.Show();
		Assert.True(popup.renderer.enabled);
		Assert.Equal(0, Time.timeScale);
		popup.Hide();
		Assert.False(popup.renderer.enabled);
		Assert.Equal(1, Time.timeScale);
		// The first Escape opens a skip popup and stops time; after a second Escape and Show, a
		// third Escape removes the popup and time runs again.
		Play.Do("key escape");
		Assert.NotNull(Play.Find("skipPopup(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Play.Do("key escape");
		popup.Show();
		Play.Do("key escape");
		Assert.Null(Play.Find("skipPopup(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BuyTokensCallsBackAndClosesWhenTheAppRegainsFocus()
	{
		Play.ToMainMenu();
		GameObject go = new GameObject("buyTokens");
		go.AddComponent<MeshRenderer>().material = new Material("buyTokens");
		BuyTokensController popup = go.AddComponent<BuyTokensController>();
		bool calledBack = false;
		popup.afterBuyScreen = () => calledBack = true;
		popup.Show();
		// The callback waits until focus comes back; losing focus alone does not trigger it.
		Play.Do("wait 0.1", "focus off");
		Assert.False(calledBack);
		Play.Do("focus on");
		Assert.True(calledBack);
		Assert.Null(Play.Find("buyTokens"));
	}
}
