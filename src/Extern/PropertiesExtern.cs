/*
 * Declares the hcsdkunity entry points for permanent properties, string properties read with typed
 * defaults, batches of extra properties and the server-property loaded check. Strings cross as
 * IntPtr, so callers must marshal them into unmanaged memory, free them, and convert returned
 * pointers back to strings themselves.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.API;


namespace EvreBex.Extern
{
    class PropertiesExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeSetPermanentProperty")]
        internal static extern void nativeSetPermanentProperty(IntPtr key, IntPtr value, bool server);
        [DllImport("hcsdkunity", EntryPoint = "nativeGetPermanentProperty")]
        internal static extern IntPtr nativeGetPermanentProperty(IntPtr ptr);
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsSetUTFReadMode")]
        internal static extern void nativeStringsSetUTFReadMode(bool mode);
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsSetProperty")]
        internal static extern void nativeStringsSetProperty(IntPtr key, IntPtr val);
        /// <summary>
        /// Each typed getter takes a default value alongside the key, one variant each for string,
        /// int and bool.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetPropertyStrDef")]
        internal static extern IntPtr nativeStringsGetPropertyStrDef(IntPtr key, IntPtr def_val);
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetPropertyIntDef")]
        internal static extern Int32 nativeStringsGetPropertyIntDef(IntPtr key, Int32 def_val);
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetPropertyBoolDef")]
        internal static extern bool nativeStringsGetPropertyBoolDef(IntPtr key, bool def_val);
        /// <summary>
        /// Takes a key pointer, a value pointer and an entry count.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeAddExtraProperties")]
        internal static extern void nativeAddExtraProperties(IntPtr key, IntPtr value, Int32 count);
		[DllImport("hcsdkunity", EntryPoint = "nativeIsServerPropLoaded")]
		internal static extern bool nativeIsServerPropLoaded();
    }
}
