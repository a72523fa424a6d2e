/*
 * Checks the sound button: it mutes and unmutes the listener, shows a notice and an icon for each
 * state, plays one clip when sound comes back, and sits 1.5 plus 2 units in from the top right
 * corner at 18, 27.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void TheSoundButtonMutesAndUnmutesAndKeepsToTheTopRight()
	{
		Play.ToMainMenu();
		Play.Do("wait 3.5", "click sound", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("Sound off", Play.Text("notificationText"));
		Assert.Equal("soundOff", Play.Find("sound").renderer.material.mainTexture.name);
		AudioSource audio = Play.Find("soundManager").audio;
		int played = audio.playedClips.Count;
		Play.Do("click sound", "wait 0.1");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("Sound on", Play.Text("notificationText"));
		Assert.Equal("soundOn", Play.Find("sound").renderer.material.mainTexture.name);
		Assert.Equal(played + 1, audio.playedClips.Count);
		Vector3 p = Play.Find("sound").transform.position;
		Assert.Equal(18 - 1.5f - 2, p.x, 3);
		Assert.Equal(27 - 1.5f - 2, p.y, 3);
	}
}
