// Stand-in for UnityEngine's Texture2D: real pixels (rows from the bottom, as Unity keeps them); LoadImage decodes PNG and JPEG.
using System;
using StbImageSharp;

namespace UnityEngine {
	public sealed class Texture2D : Texture {
		private int pixelWidth;
		private int pixelHeight;
		private Color32[] pixels;
		private TextureFormat textureFormat;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			pixelWidth = width;
			pixelHeight = height;
			textureFormat = format;
			pixels = new Color32[width * height];
		}

		public override int width {
			get { return pixelWidth; }
			set { }
		}

		public override int height {
			get { return pixelHeight; }
			set { }
		}

		public TextureFormat format {
			get { return textureFormat; }
		}

		public Color GetPixel(int x, int y) {
			// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
			// by the texture's wrap mode, and Repeat is the default.
			x = Math.Clamp(x, 0, pixelWidth - 1);
			y = Math.Clamp(y, 0, pixelHeight - 1);
			return pixels[y * pixelWidth + x];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= pixelWidth || y >= pixelHeight) return;
			pixels[y * pixelWidth + x] = color;
		}

		public Color[] GetPixels() {
			Color[] result = new Color[pixels.Length];
			for (int i = 0; i < pixels.Length; i++) result[i] = pixels[i];
			return result;
		}

		public void SetPixels(Color[] colors) {
			CheckLength(colors.Length, pixels.Length);
			for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i];
		}

		public Color32[] GetPixels32() {
			return (Color32[])pixels.Clone();
		}

		public void SetPixels32(Color32[] colors) {
			CheckLength(colors.Length, pixels.Length);
			Array.Copy(colors, pixels, pixels.Length);
		}

		public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors) {
			CheckLength(colors.Length, blockWidth * blockHeight);
			for (int row = 0; row < blockHeight; row++) {
				int ty = y + row;
				if (ty < 0 || ty >= pixelHeight) continue;
				for (int column = 0; column < blockWidth; column++) {
					int tx = x + column;
					if (tx < 0 || tx >= pixelWidth) continue;
					pixels[ty * pixelWidth + tx] = colors[row * blockWidth + column];
				}
			}
		}

		/// <summary>
		/// Nothing is copied, so the pixels stay as they were, while Unity reads them from the
		/// active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) {
		}

		public bool LoadImage(byte[] data) {
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				// On data that cannot be decoded, the texture is left unchanged here, while Unity
				// replaces it with a small red question-mark image.
				return false;
			}
			if (image == null) return false;
			pixelWidth = image.Width;
			pixelHeight = image.Height;
			textureFormat = image.SourceComp == ColorComponents.RedGreenBlue ? TextureFormat.RGB24 : TextureFormat.RGBA32;
			pixels = new Color32[pixelWidth * pixelHeight];
			for (int y = 0; y < pixelHeight; y++) {
				int from = (pixelHeight - 1 - y) * pixelWidth * 4;
				for (int x = 0; x < pixelWidth; x++) {
					int i = from + x * 4;
					pixels[y * pixelWidth + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			}
			return true;
		}

		internal override Object CloneAsset() {
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.pixels = (Color32[])pixels.Clone();
			return copy;
		}

		private static void CheckLength(int given, int needed) {
			if (given < needed) throw new ArgumentException("SetPixels called with invalid number of pixels in the array");
		}
	}
}
