/*
 * Exposes native string-localization switching as static methods. Each Strings* method calls the
 * extern layer only when Native.Available() is true; otherwise it does nothing, or returns 0 or
 * null. The shorter names (Activate, ActivateNext, ActivatePrev, GetActiveLocalizationIndex)
 * forward to those methods. The string overload of Activate copies the locale name into unmanaged
 * memory for the duration of the call. Name lists come back from native code as one ';'-separated
 * string, which is split into an array.
 */
using System.Runtime.InteropServices;
using EvreBex.Extern;

namespace EvreBex.API
{
    /// <summary>
    /// Localization API
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Activates chosen string localization by number
        /// </summary>
        /// <param name="index">Localization number</param>
        public static void StringsActivateLocalizationIndex(int index)
        {
            // When the library is absent nothing happens, and the caller gets no sign that the
            // index was not applied.
            if (Native.Available())
            {
                LocalizationExtern.nativeStringsActivateLocalizationIndex(index);
            }
        }

        /// <summary>
        /// Activates chosen string localization by short description of locale
        /// </summary>
        /// <param name="short_lang">raw string pointer to locale descr</param>
        public static void StringsActivateLocalizationShortName(System.IntPtr short_lang)
        {
            if (Native.Available())
            {
                LocalizationExtern.nativeStringsActivateLocalizationShortName(short_lang);
            }
        }

        /// <summary>
        /// Activates the next string localization, if has.
        /// </summary>
        public static int StringsActivateNextLocalization()
        {
            if (Native.Available())
            {
                // The native result is passed through unchanged. Without the library the result is
                // 0.
                return LocalizationExtern.nativeStringsActivateNextLocalization();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Activates the previous string localization, if has.
        /// </summary>
        public static int StringsActivatePrevLocalization()
        {
            if (Native.Available())
            {
                return LocalizationExtern.nativeStringsActivatePrevLocalization();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the number not of active localization from the internal array
        /// </summary>
        public static int StringsGetActiveLocalizationIndex()
        {
            if (Native.Available())
            {
                // Without the library the result is 0, which looks the same as a real active index
                // of 0.
                return LocalizationExtern.nativeStringsGetActiveLocalizationIndex();
            }
            else
            {
                return 0;
            }
        }

        public static void Activate(int index)
        {
            StringsActivateLocalizationIndex(index);
        }

        /// <summary>
        /// The name is copied by StringToPtr and freed with FreeHGlobal right after the native call
        /// returns. Native code must copy it if it needs the value later.
        /// </summary>
        public static void Activate(string short_lang)
        {
            System.IntPtr short_lang_ptr = Tools.Convert.StringToPtr(short_lang);
            StringsActivateLocalizationShortName(short_lang_ptr);
            Marshal.FreeHGlobal(short_lang_ptr);
        }

        public static int ActivateNext()
        {
            return StringsActivateNextLocalization();
        }

        public static int ActivatePrev()
        {
            return StringsActivatePrevLocalization();
        }

        public static int GetActiveLocalizationIndex()
        {
            return StringsGetActiveLocalizationIndex();
        }


        /// <summary>
        /// Gets the short name of active localization.
        /// </summary>
        /// <returns>null if native lib not available</returns>
        public static string GetActiveLocalizationShort()
        {
            // Returns null, not an empty string, when the library is absent.
            if (Native.Available() == false)
            {
                return null;
            }
            else
            {
                return Tools.Convert.PtrToString(LocalizationExtern.nativeStringsGetActiveLocalizationShort(), true);
            }
            
        }

        /// <summary>
        /// Empty entries are dropped, so "en;de;;fr;" gives ["en", "de", "fr"]. Returns null
        /// without the library.
        /// </summary>
        public static string[] GetShortNames()
        {
            if (Native.Available() == false)
            {
                return null;
            }

            System.IntPtr short_names_ptr = LocalizationExtern.nativeStringsGetLocalizationsShort();

            string allLangsShort = Tools.Convert.PtrToString(short_names_ptr, true);

            return allLangsShort.Split(new char[] { ';' },
                System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns every entry of the split string from nativeStringsGetLocalizationsFull, not one
        /// name. Empty entries are dropped. Returns null without the library.
        /// </summary>
        public static string[] GetActiveLocalizationFullName()
        {
            if (Native.Available() == false)
            {
                return null;
            }

            System.IntPtr full_names_ptr = LocalizationExtern.nativeStringsGetLocalizationsFull();

            string allLangsFull = Tools.Convert.PtrToString(full_names_ptr, true);

            return allLangsFull.Split(new char[] { ';' },
                System.StringSplitOptions.RemoveEmptyEntries);
        }


    }
}
