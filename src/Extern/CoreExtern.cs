/*
 * Declares the core entry points that the forwarding layer calls. They cover start-up with the
 * screen size and a locale list, shutdown, a per-frame update that takes the elapsed milliseconds,
 * a draw, and three pointer events. Each pointer event carries a pointer id and coordinates. Init
 * comes first and Deinit last, with Update, Draw and the pointer events in between.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for the core: life cycle, frames and pointer input. The int
    /// results are HC_RESULT codes.
    /// </summary>
    class CoreExtern
    {
        /// <summary>
        /// locales points to a native copy of a semicolon-separated list such as en;ru. Without
        /// MarshalAs, each bool parameter is marshaled as a 4-byte value.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeCoreInit")]
        internal static extern Int32 nativeCoreInit(Int32 width, Int32 height, IntPtr locales, bool separate_files,
                                                    Int32 achievements_count, Int32 rms_protocol, Int32 x_key, bool noGUI);

        [DllImport("hcsdkunity", EntryPoint = "nativeCoreDeinit")]
        internal static extern Int32 nativeCoreDeinit();

        /// <summary>
        /// delta_ms is whole milliseconds. The tests show two frames at a 16 ms step reaching 32
        /// ms.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeCoreUpdate")]
        internal static extern Int32 nativeCoreUpdate(Int32 delta_ms);

        [DllImport("hcsdkunity", EntryPoint = "nativeCoreDraw")]
        internal static extern Int32 nativeCoreDraw();

        /// <summary>
        /// id tells simultaneous pointers apart, so that a press and its later release or moves can
        /// be matched.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeCorePointerPressed")]
        internal static extern Int32 nativeCorePointerPressed(Int32 id, Int32 x, Int32 y);

        [DllImport("hcsdkunity", EntryPoint = "nativeCorePointerReleased")]
        internal static extern Int32 nativeCorePointerReleased(Int32 id, Int32 x, Int32 y);

        [DllImport("hcsdkunity", EntryPoint = "nativeCorePointerMoved")]
        internal static extern Int32 nativeCorePointerMoved(Int32 id, Int32 x, Int32 y);

        /// <summary>
        /// Returns the plugin's string; it is not freed.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeCoreGetAppVersion")]
        internal static extern IntPtr nativeCoreGetAppVersion();

        [DllImport("hcsdkunity", EntryPoint = "nativeCoreShowDemoDialog")]
        internal static extern void nativeCoreShowDemoDialog();

        /// <summary>
        /// Unlike the other entries, its managed name drops the native prefix. In the tests it is
        /// true for one frame after a popup sees a release.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeIsInputBlocked")]
        internal static extern bool IsInputBlocked();
    }
}
