/*
 * Binds the plugin's window calls: a fullscreen query, rate-me and a popup whose message is a
 * native string pointer. A second class binds the switch for error messages and the progress bar.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for the plugin's windows.
    /// </summary>
    class GUIExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeIsGUIFullscreen")]
        internal static extern bool nativeIsGUIFullscreen();

        [DllImport("hcsdkunity", EntryPoint = "nativeShowRateMe")]
        internal static extern bool nativeShowRateMe();

        [DllImport("hcsdkunity", EntryPoint = "nativeShowPopUp")]
        internal static extern void nativeShowPopUp(IntPtr message);
    }

    /// <summary>
    /// Error comes first and progress bar second, so (true, false) turns error messages on and the
    /// progress bar off.
    /// </summary>
    class ActionParamsExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeActionParams")]
        internal static extern void nativeActionParams(bool error, bool progressBar);
    }
}
