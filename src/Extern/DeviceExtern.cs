using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for the device.
    /// </summary>
    class DeviceExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeIsScreenBlocked")]
        internal static extern bool nativeIsScreenBlocked();

        [DllImport("hcsdkunity", EntryPoint = "nativeGetDeviceID")]
        internal static extern IntPtr nativeGetDeviceID();
    }

    /// <summary>
    /// Returns a pointer to the plugin's ConnectionDetailsRaw, which stays the plugin's.
    /// </summary>
    class ConnectionInfoExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeConnectionInfoType")]
        internal static extern IntPtr nativeConnectionInfoType();
    }
}
