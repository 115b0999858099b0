using EvreBex.Extern;
using System;

namespace EvreBex.API
{
    /// <summary>
    /// Thin wrapper over the native strings manager; every call is a no-op or returns false without
    /// the native library.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Parses a file and adds all string it contains to the strings manager
        /// </summary>
        /// <param name="file">Raw pointer to a filepath and name of a strings file to parse</param>
        /// <param name="key_suffix">Raw pointer to suffix for cyclic counter</param>
        /// <param name="key_form">Raw pointer to format of strings</param>
        /// <param name="key_until">Raw pointer to value of counter when cyclic counting should halt</param>
        internal static void StringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until)
        {
            if (Native.Available())
            {
                StringsManagerExtern.nativeStringsReadFile(file, key_suffix, key_form, key_until);
            }
        }

        /// <summary>
        /// Checks if this TalriNix SDK has loaded any language versions of strings
        /// </summary>
        /// <returns>Is multilanguage</returns>
        public static bool StringsIsMultilang()
        {
            if (Native.Available())
            {
                return StringsManagerExtern.nativeStringsIsMultilang();
            }
            else
            {
                return false;
            }
        }
    }
}
