namespace EvreBex.Extern
{
    /// <summary>
    /// Tells whether SDK calls go to the native plugin or stay in the fake mode.
    /// </summary>
    internal static class Native
    {
        /// <summary>
        /// False once Core.DisableNative(true) switched the SDK to the fake mode.
        /// </summary>
        internal static bool Available()
        {
            return !Forwarding.Core.DisableNative;
        }
    }
}
