/*
 * Binds the offers request. A delegate is registered to receive the completed result, and
 * nativeGetOffers starts the request, so registering first lets the result reach managed code.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for offers.
    /// </summary>
    class OffersExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeGetOffersCompletedRegisterCB")]
        internal static extern void nativeGetOffersCompletedRegisterCB(API.Offers.GetOffersInternalCallbackDelegate cb);

        [DllImport("hcsdkunity", EntryPoint = "nativeGetOffers")]
        internal static extern void nativeGetOffers();
    }
}
