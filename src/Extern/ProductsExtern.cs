/*
 * Binds product queries: support and count per product number, a callback plus a request for
 * loading product info, and two lookups between store SKU strings and product indexes.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for products.
    /// </summary>
    class ProductsExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileIsProductSupported")]
        internal static extern bool nativeProfileIsProductSupported(Int32 product);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetProductsCount")]
        internal static extern Int32 nativeProfileGetProductsCount(Int32 product);

        /// <summary>
        /// The library keeps this delegate and calls it once info has loaded, so the managed side
        /// must keep it referenced until then.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileRegisterProductsInfoLoadedCallback")]
        internal static extern void nativeProfileRegisterProductsInfoLoadedCallback(API.Products.ProductsInfoDelegateInternal cb);

        /// <summary>
        /// Returns nothing; the loaded info is delivered only through the callback registered
        /// above.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeRequestProductsInfo")]
        internal static extern void nativeRequestProductsInfo();

        /// <summary>
        /// The SKU goes in as a native string pointer, and the reverse lookup hands one back.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeGetProductIndexBySKU")]
        internal static extern Int32 nativeGetProductIndexBySKU(IntPtr sku);

        [DllImport("hcsdkunity", EntryPoint = "nativeGetSKUByProductIndex")]
        internal static extern IntPtr nativeGetSKUByProductIndex(Int32 index);
    }
}
