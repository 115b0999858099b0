/*
 * Guards the product calls with Native.Available(). Without the plugin, every product reports
 * unsupported with a count of 0. The info callback is never registered and no info request is
 * sent, so that callback never runs.
 */
using EvreBex.Extern;

namespace EvreBex.Forwarding
{
    /// <summary>
    /// Forwards the product calls to the native plugin; without it no product is supported.
    /// </summary>
    internal static class Products
    {
        internal static bool ProfileIsProductSupported(int product)
        {
            if (!Native.Available())
                return false;
            return ProductsExtern.nativeProfileIsProductSupported(product);
        }

        internal static int ProfileGetProductsCount(int product)
        {
            if (!Native.Available())
                return 0;
            return ProductsExtern.nativeProfileGetProductsCount(product);
        }

        /// <summary>
        /// Register before NativeRequestProductsInfo so that the loaded info has a receiver.
        /// </summary>
        internal static void ProfileRegisterProductsInfoLoadedCallback(API.Products.ProductsInfoDelegateInternal cb)
        {
            if (Native.Available())
                ProductsExtern.nativeProfileRegisterProductsInfoLoadedCallback(cb);
        }

        /// <summary>
        /// The request returns nothing; the result arrives only through the callback registered
        /// above.
        /// </summary>
        internal static void NativeRequestProductsInfo()
        {
            if (Native.Available())
                ProductsExtern.nativeRequestProductsInfo();
        }
    }
}
