// Stand-in for Unity's WWW: a GET over System.Net.Http (which follows the http_proxy setting). It waits for
// the answer when it is made, so that a run repeats; a coroutine that yields it goes on in the next frame.
using System;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		byte[] bytes = new byte[0];

		public readonly string error;
		public bool isDone { get { return true; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage answer = client.GetAsync(url).GetAwaiter().GetResult())
				{
					bytes = answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>The bytes as a texture; its width and height come from a PNG header (other bytes give the
		/// engine's small 8 x 8 stand-in for an image it cannot read).</summary>
		public Texture2D texture
		{
			get
			{
				bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				return new Texture2D(png ? BigEndian(16) : 8, png ? BigEndian(20) : 8);
			}
		}

		int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
