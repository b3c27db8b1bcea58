// Stand-in for the Unity engine's rendering, sound, saved values and platform classes (Material,
// Texture, Renderer, Light, RenderSettings, AudioSource, RectTransform, PlayerPrefs, Application,
// WWW). Nothing is drawn or heard: a sound and an opened address are printed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Light : Behaviour
	{
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Console.WriteLine("sound: " + name);
	}

	public class RectTransform : Component
	{
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.next = name;

		public static void OpenURL(string url) => Console.WriteLine("open: " + url);

		public static void Quit() => Engine.quit = true;
	}

	/// <summary>A GET of the address in the background; error is set when it fails.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string error;
		public bool isDone => request.IsCompleted;

		public WWW(string url)
		{
			request = Task.Run(async () =>
			{
				try
				{
					(await client.GetAsync(url)).EnsureSuccessStatusCode();
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		/// <summary>Clamped to 0..1, as Unity does.</summary>
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Button : Behaviour
	{
	}
}
