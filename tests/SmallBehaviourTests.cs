/*
 * Checks small per-object scripts by their visible effect: sprite-sheet texture offsets and
 * scales, a fading tutorial text, the stepped spinner during a code check, lighting copied from
 * RenderSettings, the screen sleep timeout, and the copy an object gets when it enters a portal.
 */
using UnityEngine;
using Xunit;

public class SmallBehaviourTests
{
	/// <summary>
	/// Main texture offset of the named object, which a sprite sheet shifts to show each frame.
	/// </summary>
	static Vector2 Offset(string name) { return Play.Find(name).renderer.material.GetTextureOffset("_MainTex"); }

	[Fact]
	public void SpriteSheetsStepTheirFramesAndAFiniteClipStops()
	{
		Play.ToLevel(7, 0);
		// A 0.25 by 0.5 scale is a 4 by 2 frame grid; the neon sign's 0.5 by 0.5 is 2 by 2, and
		// its offset is unchanged after 3 seconds.
		Assert.Equal(new Vector3(0.25f, 0.5f, 0), (Vector3)Play.Find("pickup0").renderer.material.GetTextureScale("_MainTex"));
		Vector2 before = Offset("pickup0");
		Play.Do("wait 0.1");
		Assert.NotEqual(before.x, Offset("pickup0").x);

		Assert.Equal(new Vector3(0.5f, 0.5f, 0), (Vector3)Play.Find("neonSign").renderer.material.GetTextureScale("_MainTex"));
		Assert.Equal(new Vector3(0, 0.5f, 0), (Vector3)Offset("neonSign"));
		Play.Do("wait 3");
		Assert.Equal(new Vector3(0, 0.5f, 0), (Vector3)Offset("neonSign"));

		Assert.Equal(0.9f, Play.Find("ununoctiumLogo").transform.localScale.x);
		// A destroyed or missing GameObject converts to false, so this asserts there is no
		// tutorial text in this level.
		Assert.False(Play.Find("tutorialText"));
	}

	[Fact]
	public void TheTutorialTextFadesInAfterItsCountdown()
	{
		Play.ToMainMenu();
		Play.Do("click world0", "wait 2", "click level0_0", "wait 1");
		Assert.False(Play.Visible("tutorialText"));
		Play.Do("wait 0.9");
		Assert.True(Play.Visible("tutorialText"));
		Assert.True(Play.Find("tutorialText").renderer.material.color.a < 1);
		Play.Do("wait 1");
		Assert.Equal(1, Play.Find("tutorialText").renderer.material.color.a);
	}

	[Fact]
	public void TheSpinnerTurnsInStepsWhileACodeIsChecked()
	{
		Play.ToBuyScreen(RuntimePlatform.Android);
		Play.Do("click promoCode", "type CODE");
		Play.Do("wait 0.06");
		Quaternion first = Play.Find("spinner(Clone)").transform.rotation;
		Play.Do("wait 0.04");
		// At 0.1 seconds the rotation still equals the one at 0.06; by 0.12 it has turned, so the
		// spinner moves in steps rather than every frame.
		Assert.Equal(first.w, Play.Find("spinner(Clone)").transform.rotation.w);
		Play.Do("wait 0.02");
		Assert.NotEqual(first.w, Play.Find("spinner(Clone)").transform.rotation.w);
		Play.Do("wait 2");
		Assert.Null(Play.Find("spinner(Clone)"));
	}

	[Fact]
	public void SettingsCountersAndTheScreenDimmer()
	{
		Host.Start(RuntimePlatform.WindowsEditor);
		RenderSettings.ambientLight = new Color(0.5f, 0.4f, 0.3f, 1);
		Play.Do("wait 1.5", "click world0", "wait 2", "click level0_0", "wait 2");
		Assert.Equal(0.4f, Play.Find("level0_0").GetComponent<RenderSettingsScript>().ambientLight.g);

		Play.ToMainMenu();
		Assert.Null(Play.Find("tokenCounter"));
		// sleepTimeout is -1, Unity's never-sleep value, in the menu, 30 after 30 idle seconds,
		// and -1 again after a click at At(17, 0), the screen point 583.33 450.
		Assert.Equal(-1, Screen.sleepTimeout);
		Play.Do("wait 30");
		Assert.Equal(30, Screen.sleepTimeout);
		Play.Do("click " + Play.At(17, 0), "wait 0.1");
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void AnObjectEnteringAPortalIsCopiedToTheOtherAndLeavingRemovesTheCopy()
	{
		Play.ToLevel(0, 1);
		// At(-13, 0) is the screen point 83.33 450; the copy is kinematic with its collider off,
		// and tilting by 40 takes the cube out of the portal, which removes the copy.
		Play.Do("click " + Play.At(-13, 0), "wait 0.6");
		GameObject copy = Play.Find("iceCube(Clone)");
		Assert.Equal(new Vector3(13, 15, -24), copy.transform.position);
		Assert.True(copy.rigidbody.isKinematic && !copy.collider.enabled);
		Play.Do("mouse 40", "wait 0.5");
		Assert.Null(Play.Find("iceCube(Clone)"));
	}
}
