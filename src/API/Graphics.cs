/*
 * Decodes image file bytes through the native loader into an Image32 holding Color32 pixels and a
 * size. An overload builds an RGBA32 Texture2D from that result. FlipPixels mirrors a row-major
 * pixel array horizontally, vertically or both.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Linq;
using EvreBex.Tools;

namespace EvreBex.API
{
    static public class Graphics
    {
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct Image32
		{
			public Color32[] pixels;
			public int width;
			public int height;
		}

		public static Image32 LoadTexture(byte[] file)
        {
			Debug.Log("Load Texture");
			Image32 image = new Image32();
			if (!EvreBex.Extern.Native.Available())
			{
				return image;
			}
			// Null input or input under two bytes is rejected before any native call. The returned
			// Image32 then has null pixels, which the Texture2D overload treats as failure and
			// returns null for.
			if (file == null || file.Length < 2)
			{
				Debug.Log("nativeLoadTexture byte[] data is empty");
				return image;
			}

			var pFile = EvreBex.Tools.Convert.ByteArrayToPtr(file);
			var pImage = Extern.UtilityExtern.nativeLoadTexture(pFile, file.Length);
			// The unmanaged copy of the file is freed once the loader returns; the image pointer
			// it returned is converted separately below.
			Marshal.FreeHGlobal(pFile);

			return EvreBex.Tools.Convert.PtrToImage32(pImage, true);
		}

		public static Texture2D LoadTexture(byte[] file, bool mipMap, bool linear)
		{
			var tex = LoadTexture(file);
			if (tex.pixels == null)
				return null;

			var newTex = new Texture2D(tex.width, tex.height, TextureFormat.RGBA32, mipMap, linear);
			newTex.SetPixels32(tex.pixels);
			newTex.Apply();
			return newTex;
		}

		public static Color32[] FlipPixels(Color32[] originalPixels, int width, int height, bool flipX, bool flipY) 
		{ 
			// Each output index maps to a source index. With width 3 and flipX only, index 3 is
			// x=0, y=1, so newX=2 and the source is 5; index 4 (x=1) reads source 4.
			// originalPixels needs at least width*height entries.
			var flippedPixels = 
				from index in Enumerable.Range(0, width * height) 
				let x = index % width 
				let y = index / width 
				let newX = flipX ? width - 1 - x : x 
				let newY = flipY ? height - 1 - y : y 
				select originalPixels[newY * width + newX]; 
			return flippedPixels.ToArray();
		}
	}
}
