// A stand-in for the Unity engine: materials, renderers and textures. Nothing is drawn; the state
// that drawing would use is kept.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Texture : Object
	{
	}

	// Pixels are stored row by row from the bottom left; Apply has no graphics card to upload to.
	public class Texture2D : Texture
	{
		readonly Color[] _pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public Color[] GetPixels()
		{
			return (Color[])_pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, _pixels, _pixels.Length);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, _pixels, (y + row) * width + x, blockWidth);
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
}
