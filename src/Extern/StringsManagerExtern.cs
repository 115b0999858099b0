/*
 * P/Invoke declarations for reading a strings file into the native strings manager, with the key
 * suffix, form and until arguments passed as pointers, and for asking whether the loaded strings
 * are multilingual.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    class StringsManagerExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsReadFile")]
        internal static extern void nativeStringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until);

        [DllImport("hcsdkunity", EntryPoint = "nativeStringsIsMultilang")]
        internal static extern bool nativeStringsIsMultilang();
    }
}
