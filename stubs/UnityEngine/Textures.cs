// Stand-in for the game engine's UnityEngine textures, materials and rendering (3.x API): only the
// members the scene scripts and the image effect call. Images are decoded and encoded with
// System.Drawing; nothing 3D is drawn, so a render leaves only the camera's clear colour on the screen.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }

	public enum FilterMode { Point, Bilinear, Trilinear }

	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1 }

	public class Texture : Object
	{
		public int anisoLevel = 1;
		public FilterMode filterMode = FilterMode.Bilinear;

		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// ARGB pixels, row by row from the bottom row up, as the engine orders them.
		/// </summary>
		internal int[] mPixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			mPixels = new int[width * height];
		}

		/// <summary>
		/// Replaces the texture with a PNG or JPEG image and takes its size; false when the bytes are
		/// no image.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				using (MemoryStream lStream = new MemoryStream(data))
				using (Bitmap lBitmap = new Bitmap(lStream))
				{
					width = lBitmap.Width;
					height = lBitmap.Height;
					mPixels = new int[width * height];
					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							mPixels[(height - 1 - y) * width + x] = lBitmap.GetPixel(x, y).ToArgb();
						}
					}
				}
				return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public byte[] EncodeToPNG()
		{
			using (Bitmap lBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			using (MemoryStream lStream = new MemoryStream())
			{
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						lBitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(mPixels[(height - 1 - y) * width + x]));
					}
				}
				lBitmap.Save(lStream, ImageFormat.Png);
				return lStream.ToArray();
			}
		}

		/// <summary>
		/// Copies the rectangle of the screen, counted from its bottom left, into this texture at
		/// destX, destY.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int[] lScreen = PlayerLoop.ScreenPixels;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int lSourceX = (int)source.x + x, lSourceY = (int)source.y + y;
					int lDestX = destX + x, lDestY = destY + y;
					if (lSourceX < Screen.width && lSourceY < Screen.height && lDestX < width && lDestY < height)
					{
						mPixels[lDestY * width + lDestX] = lScreen[lSourceY * Screen.width + lSourceX];
					}
				}
			}
		}
	}

	public class RenderTexture : Texture
	{
		internal int[] mPixels;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			mPixels = new int[width * height];
		}
	}

	public class Shader : Object
	{
		public bool isSupported = true;
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
		public Shader shader;
		public Color color = new Color(1, 1, 1);

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mTextures = new Dictionary<string, Texture>(source.mTextures);
			mFloats = new Dictionary<string, float>(source.mFloats);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			mTextures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture lTexture;
			mTextures.TryGetValue(propertyName, out lTexture);
			return lTexture;
		}

		public void SetFloat(string propertyName, float value)
		{
			mFloats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float lValue;
			mFloats.TryGetValue(propertyName, out lValue);
			return lValue;
		}
	}

	public class Font : Object
	{
		public Material material = new Material((Shader)null);
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies source into destination through the material; the stand-in has no shaders, so the
		/// pixels pass unchanged.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			Blit(source, dest);
		}

		public static void Blit(RenderTexture source, RenderTexture dest)
		{
			Array.Copy(source.mPixels, dest.mPixels, Math.Min(source.mPixels.Length, dest.mPixels.Length));
		}
	}
}
