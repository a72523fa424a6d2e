// Stand-in for Unity's drawn and heard components (Renderer, Material, Texture, TextMesh, Light, Camera,
// Animation, AudioSource), kept as state only: nothing is drawn or played. Written from the game's scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : new Vector2(0, 0); }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1, 1); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		bool instanced;

		/// <summary>As in the engine, the first use gives this renderer its own copies of its materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					shared = shared.Select(m => m == null ? null : new Material(m)).ToArray();
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = true; }
		}

		/// <summary>
		/// Unlike Unity, whose bounds enclose the mesh in world space, this box is centred on the
		/// transform's position and sized by the absolute lossy scale, as for a unit cube, and
		/// ignores rotation: a lossy scale of (2, -1, 1) gives extents (1, 0.5, 0.5).
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}

		internal override void AfterClone() { instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Light : Component
	{
		public float intensity = 1;
		public Color color = new Color(1, 1, 1, 1);
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	/// <summary>Nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize;
			Vector3 view = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + Roll() * view;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Roll() * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 view = Quaternion.Inverse(Roll()) * (p - transform.position);
			float h = orthographicSize;
			return new Vector3((view.x / (h * aspect) + 1) / 2 * Screen.width, (view.y / h + 1) / 2 * Screen.height, view.z);
		}

		/// <summary>
		/// Only the turn about z is kept, so a camera that is pitched or yawed still maps points as
		/// one facing +z, unlike Unity, which uses its whole rotation.
		/// </summary>
		Quaternion Roll() { return Quaternion.AngleAxis(transform.rotation.RollDegrees(), Vector3.forward); }
	}

	public class AnimationClip : Object
	{
		public readonly float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1;
	}

	/// <summary>One clip: a play runs from the state's time to the clip's length at its speed in scaled time,
	/// then stops and rewinds.</summary>
	public class Animation : Component, IEnumerable
	{
		public AnimationClip clip;
		AnimationState state = new AnimationState();
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { if (clip != null) playing = true; }
		public void Stop() { playing = false; state.time = 0; }

		internal void Advance(float dt)
		{
			if (!playing) return;
			state.time += dt * state.speed;
			if (state.time >= clip.length) Stop();
		}

		public IEnumerator GetEnumerator() { return new[] { state }.GetEnumerator(); }

		internal override void AfterClone() { state = new AnimationState { time = state.time, speed = state.speed }; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Component
	{
		/// <summary>The clips it was given to play, in order (nothing is heard).</summary>
		public List<AudioClip> playedClips = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			if (AudioListener.volume != 0 && !AudioListener.pause) playedClips.Add(clip);
		}

		internal override void AfterClone() { playedClips = new List<AudioClip>(); }
	}
}
