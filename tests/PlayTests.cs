/*
 * Checks the core play in level 0. A tap places the ice cube and a further tap makes it jump.
 * Tilting, by mouse on the desktop or by accelerometer on Android, turns gravity and moves the
 * cube, the camera and the gravity plane, while the stats texts count time, jumps and flips.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void AClickPlacesTheCubeTiltingTurnsGravityAndTheCountsShowInTheMenu()
	{
		Play.ToLevel(0, 0);
		// At(-9, -26.5) gives the screen point 150 8.33, near the bottom edge, where a tap places
		// no cube; At(-9, 5) gives 150 533.33.
		Play.Do("click " + Play.At(-9, -26.5f));
		Assert.Null(Play.Find("iceCube"));
		Play.Do("click " + Play.At(-9, 5), "wait 1");
		GameObject cube = Play.Find("iceCube");
		Assert.Equal(-9, cube.transform.position.x, 1);
		Assert.Equal(-18, cube.transform.position.y, 1);
		Assert.StartsWith("1.0 / 5.0", Play.Text("statsTime"));

		Play.Do("click " + Play.At(0, 0), "wait 0.1");
		Assert.True(cube.transform.position.y > -17);
		Assert.Equal("1 / 1", Play.Text("statsJumps"));
		Play.Do("wait 1");

		Play.Do("mouse -40", "wait 0.5");
		Assert.Equal(new Vector3(-108.1f, 0, 0), Physics.gravity);
		Assert.Equal("0 / 1", Play.Text("statsFlips"));
		Play.Do("wait 0.2");
		Assert.Equal("1 / 1", Play.Text("statsFlips"));
		Assert.Equal(-15, cube.transform.position.x, 1);
		Assert.NotEqual(Quaternion.identity.w, Play.Find("gravityPlane").transform.rotation.w);
		Assert.True(Camera.main.transform.position.x < -10);
	}

	[Fact]
	public void OnADeviceTheAccelerometerTurnsGravity()
	{
		Play.ToLevel(0, 0, RuntimePlatform.Android);
		Play.Do("click " + Play.At(-9, 5), "wait 0.5", "tilt -1 0 0", "wait 0.5");
		Assert.Equal(new Vector3(-108.1f, 0, 0), Physics.gravity);
		Assert.Equal(-15, Play.Find("iceCube").transform.position.x, 1);
		Play.Do("tilt 0 1 0", "wait 0.1");
		Assert.Equal(new Vector3(0, 108.1f, 0), Physics.gravity);
	}
}
