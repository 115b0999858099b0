/*
 * Binds analytics: one call queues an event, given as native string pointers for its name and its
 * parameters, and the other sends the queued events.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for analytics events.
    /// </summary>
    class AnalyticsTrackExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeAnalyticsTrack")]
        internal static extern void nativeAnalyticsTrack(IntPtr event_name, IntPtr event_params);

        [DllImport("hcsdkunity", EntryPoint = "nativeDispatchEvents")]
        internal static extern void nativeDispatchEvents();
    }
}
