/*
 * Declares the native texture loader, which takes an unmanaged copy of the file bytes plus its
 * length and returns a pointer to the decoded image.
 */
using System;
using System.Runtime.InteropServices;

using Image32 = EvreBex.API.Graphics.Image32;

namespace EvreBex.Extern
{
    class UtilityExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeLoadTexture")]
        internal static extern IntPtr nativeLoadTexture(IntPtr file, Int32 size_of_image_data);
    }
}
