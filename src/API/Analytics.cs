/*
 * Sends analytics events and dispatch requests to the native layer, and only logs them when that
 * layer is unavailable. Track turns both strings into unmanaged pointers, passes them to the
 * native tracker, then frees them; DispatchEvents asks the native side to send its queued events.
 */
using System;
using EvreBex.API;
using EvreBex.Extern;
using UnityEngine;
using EvreBex.Tools;
using System.Runtime.InteropServices;

namespace EvreBex.API
{
    /// <summary>
    /// Аналитика
    /// </summary>
    public static class Analytics
    {
        /// <summary>
        /// Отправляет событие аналитики
        /// </summary>
        /// <param name="event_name">Название события</param>
        /// <param name="event_params">Параметры события</param>
        public static void Track(string event_name, string event_params = null)
        {
            Debug.Log("******* [Analytics::track] EVENT : " + event_name + " *******");
            if (!Extern.Native.Available())
                return;

            IntPtr event_name_ptr = Tools.Convert.StringToPtr(event_name);
            // A null params string becomes IntPtr.Zero, which also tells the code below to skip
            // freeing it.
            IntPtr event_params_ptr = event_params != null ? Tools.Convert.StringToPtr(event_params) : IntPtr.Zero;
            AnalyticsTrackExtern.nativeAnalyticsTrack(event_name_ptr, event_params_ptr);
            // Freed right after the call returns, so these pointers are valid only during that
            // call.
            Marshal.FreeHGlobal(event_name_ptr);
            if (event_params_ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(event_params_ptr);
            }
        }

        /// <summary>
        /// Передать список событий для отправки на сервер
        /// </summary>
        public static void DispatchEvents()
        {
            if (Native.Available())
            {
                AnalyticsTrackExtern.nativeDispatchEvents();
            }
        }
    }
}
