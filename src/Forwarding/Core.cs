/*
 * Guards each core call with Native.Available(). With the plugin, the HC_RESULT code from
 * CoreExtern comes back unchanged. Without it the call returns 0, the same code it treats as
 * success. GetAppVersion turns the library's string pointer into a managed string, and
 * ShowDemoDialog does nothing without the plugin. The DisableNative flag is where fake mode is
 * switched on.
 */
using System;
using EvreBex.Extern;

namespace EvreBex.Forwarding
{
    /// <summary>
    /// Forwards the core calls to the native plugin; without it they report success and do
    /// nothing.
    /// </summary>
    internal static class Core
    {
        /// <summary>
        /// True - the SDK runs in the fake mode, without the native plugin.
        /// </summary>
        internal static bool DisableNative = false;

        /// <summary>
        /// All eight arguments pass through unchanged. The 0 returned in fake mode does not make
        /// the SDK initialized: the tests see Initialized() false and an init callback of false.
        /// </summary>
        internal static int Init(int width, int height, IntPtr locales, bool separate_files, int achievements_count,
                                 int rms_protocol, int x_key, bool noGUI)
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCoreInit(width, height, locales, separate_files, achievements_count, rms_protocol, x_key, noGUI);
        }

        internal static int Deinit()
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCoreDeinit();
        }

        /// <summary>
        /// delta_ms is whole milliseconds for the frame. In the tests, a negative frame time makes
        /// the update fail.
        /// </summary>
        internal static int Update(int delta_ms)
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCoreUpdate(delta_ms);
        }

        internal static int Draw()
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCoreDraw();
        }

        /// <summary>
        /// Press, release and move share one shape: pointer id first, then x and y.
        /// </summary>
        internal static int PointerPressed(int id, int x, int y)
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCorePointerPressed(id, x, y);
        }

        internal static int PointerReleased(int id, int x, int y)
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCorePointerReleased(id, x, y);
        }

        internal static int PointerMoved(int id, int x, int y)
        {
            if (!Native.Available())
                return 0;
            return CoreExtern.nativeCorePointerMoved(id, x, y);
        }

        /// <summary>
        /// Returns an empty string without the native plugin.
        /// </summary>
        internal static string GetAppVersion()
        {
            if (!Native.Available())
                return "";
            // Tools.Convert.PtrToString turns the library's pointer into a managed string. With
            // the plugin, the tests read 2.5.1 here.
            return Tools.Convert.PtrToString(CoreExtern.nativeCoreGetAppVersion());
        }

        internal static void ShowDemoDialog()
        {
            // With no plugin, no dialog appears, so later touches are never held by one.
            if (Native.Available())
                CoreExtern.nativeCoreShowDemoDialog();
        }
    }
}
