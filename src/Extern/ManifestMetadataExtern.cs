using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// Returns the plugin's string for the manifest meta-data key; it is not freed.
    /// </summary>
    class ManifestMetadataExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeGetManifestMetadata")]
        internal static extern IntPtr nativeGetManifestMetadata(IntPtr key);
    }
}
