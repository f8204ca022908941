// Stand-in for the Unity engine (WWW, Texture2D, Sprite, SpriteRenderer): not Unity's code. WWW
// downloads http(s) through HttpClient, so http_proxy applies, and reads file:// from disk; images
// are decoded with StbImageSharp and encoded with StbImageWriteSharp.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly Task<byte[]> download;
		byte[] bytes;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			download = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(url.Substring("file://".Length))) : Fetch(url);
		}

		static async Task<byte[]> Fetch(string url)
		{
			using (HttpResponseMessage response = await client.GetAsync(url))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		/// <summary>Blocks until the download has ended; the player loop calls it before resuming a routine.</summary>
		internal void Wait()
		{
			if (bytes != null || failure != null) return;
			try { bytes = download.GetAwaiter().GetResult(); }
			catch (Exception e) { failure = e.Message; }
		}

		public string error { get { Wait(); return failure; } }
		public string text { get { Wait(); return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				Wait();
				if (bytes == null) return null;
				Texture2D t = Texture2D.Decode(bytes);
				if (t != null) t.name = Path.GetFileName(url.Split('?')[0]);
				return t;
			}
		}
	}

	public class Texture2D : Object
	{
		byte[] rgba;
		public int width { get; private set; }
		public int height { get; private set; }

		internal static Texture2D Decode(byte[] data)
		{
			try
			{
				ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				return new Texture2D { rgba = image.Data, width = image.Width, height = image.Height };
			}
			catch (Exception) { return null; }
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// Sprite.Create ignores rect, pivot and pixelsPerUnit in this stub and keeps the whole
		/// texture under the texture's name, unlike Unity, which cuts the sprite to rect and places
		/// it by pivot and pixelsPerUnit.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	/// <summary>
	/// Setting a sprite here only stores it, unlike Unity, which draws it.
	/// </summary>
	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite { get; set; }
	}
}
