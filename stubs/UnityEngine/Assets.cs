// Stands in for the Unity engine: textures, materials, sound and what draws them. Nothing is
// rendered or heard: what is drawn and what is played is written to the output, once each time
// it changes.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Copies a region of the screen; nothing is rendered here, so the screen is black,
		/// as the texture's pixels already are.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class Material : Object
	{
		Texture texture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureScale;
		public Vector2 mainTextureOffset;

		public Texture mainTexture
		{
			get { return texture; }
			set
			{
				if (value != texture)
				{
					Console.WriteLine(name + ": texture " + (value == null ? "none" : value.name));
				}
				texture = value;
			}
		}

		public void SetColor(string propertyName, Color color)
		{
			Color old;
			if (!colors.TryGetValue(propertyName, out old) || !old.Equals(color))
			{
				Console.WriteLine(name + ": " + propertyName + " " + color);
			}
			colors[propertyName] = color;
		}
	}

	public class Renderer : Component
	{
		Material shown;

		public Material material
		{
			get { return shown ?? (shown = new Material { name = name }); }
			set { shown = value; }
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The first camera in the scene.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Engine.objects.Find(o => o.active && o.Has(typeof(Camera)));
				return go == null ? null : (Camera)go.Get(typeof(Camera));
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission;
		public float maxEmission;
	}

	public class GUIText : Behaviour
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set
			{
				if (value != shown)
				{
					Console.WriteLine(name + ": text \"" + value + "\"");
				}
				shown = value;
			}
		}
	}

	public static class Graphics
	{
		static Texture drawn;

		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			if (texture != drawn)
			{
				Console.WriteLine("draw " + texture.name);
			}
			drawn = texture;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1.0f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("play " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("play " + clip.name + " at " + position);
		}
	}
}
