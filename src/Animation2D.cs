/*
 * Plays frame ranges from a sprite sheet by moving the material's texture offset and scale. Play
 * or PlayFromFrame sets the range, speed, repeat count and wrap mode, and UpdateAnimation then
 * advances frames by elapsed time, handles wrap and ping-pong turns, and sends AnimationDone when
 * the repeats are used up. Frames are numbered left to right, then top to bottom, across
 * numHorizontalTiles by numVerticalTiles tiles.
 */
using UnityEngine;

public class Animation2D : MonoBehaviour {
	
	public int numHorizontalTiles = 1;
	public int numVerticalTiles = 1;
	
	private float elapsedTime;
	private float frameTime = 1;
	private int first;
	private int last;
	private int count = 1;
	private float speed = 1;
	/// <summary>
	/// Step per frame: 1 forward, -1 backward, and 0 when stopped.
	/// </summary>
	private int direction = 1;
	private WrapMode mode;
	private int curFrame;
	private Vector2 size;
	private Vector2 halfPixel;
	
	virtual protected void Awake () {
		// Size of one tile in UV units; for example 4 by 2 tiles gives (0.25, 0.5).
		size = new Vector2(1f/numHorizontalTiles, 1f/numVerticalTiles);
		halfPixel = new Vector2(0.5f/renderer.material.mainTexture.width, 0.5f/renderer.material.mainTexture.height);
		halfPixel = new Vector2(0, 0);
	}
	
	virtual protected void Start () {
		// Applies the first frame's offset at once, because with dt 0 the while loop does not run.
		UpdateAnimation(0);
	}
	
	protected void UpdateAnimation (float dt) {
		// Before any Play, the fields describe a one-frame Default clip with one repeat, so after
		// one second the first step stops it and sends AnimationDone.
		if (direction == 0) return;
		
		elapsedTime += dt;
		
		// Several frames can pass in one call when dt is large; with fps 0, frameTime becomes
		// infinite and the frame never advances.
		while (elapsedTime > frameTime)
		{
			elapsedTime -= frameTime;
			
			if ((curFrame == last && mode == WrapMode.Default) ||
			    (curFrame == first && mode == WrapMode.PingPong))
			{
				// A repeat ends at the last frame in Default mode, or back at the first frame in
				// PingPong mode.
				--count;
				if (count == 0) {
					direction = 0;
					SendMessage("AnimationDone");
					// Stops before writing the offset, so the texture keeps showing the final
					// frame.
					return; // break out
				}
				else if (first == last) curFrame -= direction;
				else if (mode == WrapMode.PingPong) direction = -direction;
				else if (mode == WrapMode.Default) curFrame -= (last + 1 - first);
			}
			else if (curFrame == last && mode == WrapMode.PingPong)
			{
				// Turns around at the last frame, so the next step moves back toward first.
				direction = -direction;
			}
			
			// Example: first 0, last 5, Default, curFrame 5: the wrap step sets it to 5 - 6 = -1
			// and this line makes it 0.
			curFrame += direction;
		}
		
		
		float tile_x = curFrame % numHorizontalTiles;
		// Integer division picks the row, for example frame 5 with 4 columns gives column 1 and
		// row 1.
		float tile_y = curFrame / numHorizontalTiles;
		
		// Rows count down from the top because UV v starts at the bottom; with 4 by 2 tiles, frame
		// 5 gives offset (0.25, 1 - 0.5 - 0.5 = 0).
		Vector2 offset = new Vector2(tile_x * size.x + halfPixel.x, 1 - size.y - (tile_y * size.y) + halfPixel.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);       
	}
	
	protected void Play(int firstFrame, int lastFrame, float fps, int repeatCount, WrapMode wrapMode) {
		PlayFromFrame(firstFrame, firstFrame, lastFrame, fps, repeatCount, wrapMode);
	}
	
	protected void PlayFromFrame(int frame, int firstFrame, int lastFrame, float fps, int repeatCount, WrapMode wrapMode) {
		
		elapsedTime = 0;
		first = firstFrame;
		last = lastFrame;
		speed = fps;
		count = repeatCount;
		direction = 1;
		mode = wrapMode;
		curFrame = frame;
		
		// With fps 14 each frame lasts 1/14 of a second, about 0.071 s.
		frameTime = 1 / speed;
		
		// PingPong starts backward, so the first step at the first frame counts a repeat and turns
		// forward.
		if (mode == WrapMode.PingPong) direction = -direction;	
	}
}
