/*
 * Binds purchases: restoring earlier transactions with or without a window, a callback for
 * purchase state changes, a purchase call with extra key and value parameters, and
 * nativeInitSynapsy.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.Tools;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for purchases.
    /// </summary>
    class PurchaseExtern
    {
		[DllImport("hcsdkunity", EntryPoint = "nativeRestoreTransactions")]
		internal static extern void nativeRestoreTransactions(bool show_window);

		/// <summary>
		/// State changes arrive only through this delegate, which must stay referenced while
		/// purchases run.
		/// </summary>
		[DllImport("hcsdkunity", EntryPoint = "nativeProfileRegisterPurchaseStateChangedCallback")]
		internal static extern void nativeProfileRegisterPurchaseStateChangedCallback(API.Purchases.PurchaseStateInternalDelegate cb);
		/// <summary>
		/// The caller builds AddParamKeys and AddParamValues, and ParamsCount tells how many
		/// entries each holds. The result is marshaled as a 4-byte BOOL.
		/// </summary>
		[DllImport("hcsdkunity", EntryPoint = "nativeProfilePurchaseProduct")]
		internal static extern Boolean nativeProfilePurchaseProduct(Int32 product, IntPtr AddParamKeys, IntPtr AddParamValues, Int32 ParamsCount);

		[DllImport("hcsdkunity", EntryPoint = "nativeInitSynapsy")]
		internal static extern void nativeInitSynapsy();

    }
}
