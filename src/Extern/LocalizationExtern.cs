/*
 * Binds localization switching: by index, by short name, or by stepping next and previous. It also
 * binds queries for the active index, the active short name and the lists of short and full names.
 * Indexes follow the order of the locale list given at start-up, so with en;ru;de the locale de is
 * index 2.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for the localizations. The returned strings are freed by the caller.
    /// </summary>
    class LocalizationExtern
    {
        /// <summary>
        /// An index outside the list changes nothing; with three locales, index 3 leaves the
        /// previous choice active.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsActivateLocalizationIndex")]
        internal static extern void nativeStringsActivateLocalizationIndex(Int32 index);

        /// <summary>
        /// short_lang is a native string pointer. A name not in the list, such as fr in the tests,
        /// leaves the active language unchanged.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsActivateLocalizationShortName")]
        internal static extern void nativeStringsActivateLocalizationShortName(IntPtr short_lang);

        /// <summary>
        /// Returns the index that is now active. Stepping does not wrap: at the last of three it
        /// stays at 2.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsActivateNextLocalization")]
        internal static extern Int32 nativeStringsActivateNextLocalization();

        [DllImport("hcsdkunity", EntryPoint = "nativeStringsActivatePrevLocalization")]
        internal static extern Int32 nativeStringsActivatePrevLocalization();

        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetActiveLocalizationIndex")]
        internal static extern Int32 nativeStringsGetActiveLocalizationIndex();

        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetActiveLocalizationShort")]
        internal static extern IntPtr nativeStringsGetActiveLocalizationShort();

        /// <summary>
        /// Each list comes back as one native string pointer covering all the locales.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetLocalizationsShort")]
        internal static extern IntPtr nativeStringsGetLocalizationsShort();

        [DllImport("hcsdkunity", EntryPoint = "nativeStringsGetLocalizationsFull")]
        internal static extern IntPtr nativeStringsGetLocalizationsFull();
    }
}
