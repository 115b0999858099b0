using System;
using System.Runtime.InteropServices;
using UnityEngine;

using Image32 = EvreBex.API.Graphics.Image32;

namespace EvreBex.Tools
{
    /// <summary>
    /// Conversions between managed values and the unmanaged memory that crosses to the native
    /// plugin. Where free is true, the unmanaged memory that was read is released afterwards.
    /// </summary>
    internal static class Convert
    {
        /// <summary>
        /// Native image layout: the RGBA bytes, then the width and the height.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Image32Raw
        {
            public IntPtr pixels;
            public int width;
            public int height;
        }

        /// <summary>
        /// Copies the string to unmanaged memory that the caller frees; null gives IntPtr.Zero.
        /// </summary>
        internal static IntPtr StringToPtr(string str)
        {
            return Marshal.StringToHGlobalAnsi(str);
        }

        internal static string PtrToString(IntPtr ptr, bool free = false)
        {
            string str = Marshal.PtrToStringAnsi(ptr);
            if (free && ptr != IntPtr.Zero)
                Marshal.FreeHGlobal(ptr);
            return str;
        }

        /// <summary>
        /// Reads an array of count string pointers; with free, every string and the array itself.
        /// </summary>
        internal static string[] PtrToStringArray(IntPtr ptr, int count, bool free)
        {
            if (ptr == IntPtr.Zero)
                return null;
            IntPtr[] ptrs = new IntPtr[count];
            Marshal.Copy(ptr, ptrs, 0, count);
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
                strings[i] = PtrToString(ptrs[i], free);
            if (free)
                Marshal.FreeHGlobal(ptr);
            return strings;
        }

        internal static int[] PtrToIntArray(IntPtr ptr, int count, bool free)
        {
            if (ptr == IntPtr.Zero)
                return null;
            int[] ints = new int[count];
            Marshal.Copy(ptr, ints, 0, count);
            if (free)
                Marshal.FreeHGlobal(ptr);
            return ints;
        }

        /// <summary>
        /// Copies the bytes to unmanaged memory that is not freed here.
        /// </summary>
        internal static IntPtr ByteArrayToPtr(byte[] data)
        {
            IntPtr ptr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);
            return ptr;
        }

        internal static byte[] PtrToByteArray(IntPtr ptr, int size)
        {
            if (ptr == IntPtr.Zero)
                return null;
            byte[] data = new byte[size];
            Marshal.Copy(ptr, data, 0, size);
            return data;
        }

        /// <summary>
        /// A null pointer gives the default Image32 (null pixels, 0x0).
        /// </summary>
        internal static Image32 PtrToImage32(IntPtr ptr, bool free)
        {
            Image32 image = new Image32();
            if (ptr == IntPtr.Zero)
                return image;
            Image32Raw raw = (Image32Raw)Marshal.PtrToStructure(ptr, typeof(Image32Raw));
            byte[] bytes = PtrToByteArray(raw.pixels, raw.width * raw.height * 4);
            image.width = raw.width;
            image.height = raw.height;
            image.pixels = new Color32[raw.width * raw.height];
            for (int i = 0; i < image.pixels.Length; i++)
                image.pixels[i] = new Color32(bytes[4 * i], bytes[4 * i + 1], bytes[4 * i + 2], bytes[4 * i + 3]);
            if (free)
            {
                Marshal.FreeHGlobal(raw.pixels);
                Marshal.FreeHGlobal(ptr);
            }
            return image;
        }

        /// <summary>
        /// Copies the strings to an unmanaged array of string pointers, which PtrToStringArray
        /// with free releases.
        /// </summary>
        internal static IntPtr StringArrayToPtr(string[] strings, out int count)
        {
            count = strings.Length;
            IntPtr[] ptrs = new IntPtr[count];
            for (int i = 0; i < count; i++)
                ptrs[i] = StringToPtr(strings[i]);
            IntPtr ptr = Marshal.AllocHGlobal(IntPtr.Size * Math.Max(count, 1));
            Marshal.Copy(ptrs, 0, ptr, count);
            return ptr;
        }
    }
}
