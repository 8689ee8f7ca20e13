// Stand-in for UnityEngine.Texture, Texture2D and RenderTexture (Unity engine): sizes only, no pixels; LoadImage reads a PNG's size.
using System;

namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	// A blank placeholder texture is 100x100 pixels (one world unit as a sprite).
	public class Texture : Object
	{
		public virtual int width { get; set; } = 100;
		public virtual int height { get; set; } = 100;
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void Apply()
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		// Takes the size from a PNG header; other data is refused as Unity does.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16, 4));
			height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20, 4));
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public void Release()
		{
		}
	}
}
