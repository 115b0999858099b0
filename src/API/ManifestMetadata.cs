/*
 * Reads an Android manifest metadata value by key through native code. It returns an empty string
 * when the native library is unavailable or the platform is not Android.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace EvreBex.API
{
	static public class ManifestMetadata
	{
		public static string GetManifestMetadata(string key)
		{
			if (!EvreBex.Extern.Native.Available() || Application.platform != RuntimePlatform.Android)
			{
				return "";
			}

			// The key is copied as ANSI into unmanaged memory and freed only after the result
			// string has been read.
			var pkey = Marshal.StringToHGlobalAnsi(key);
			var result = Marshal.PtrToStringAnsi(Extern.ManifestMetadataExtern.nativeGetManifestMetadata(pkey));
			Marshal.FreeHGlobal(pkey);
			return result;
		}
	}

}//namespace EvreBex.API
