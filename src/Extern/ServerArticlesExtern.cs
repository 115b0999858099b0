/*
 * Binds server articles, all keyed by a channel number. Init takes a callback for that channel,
 * and a button can be shown at x and y with an anchor or hidden again. The articles themselves can
 * be shown and hidden. Queries give the quantity, whether articles are shown, and whether the
 * channel is supported.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for server articles.
    /// </summary>
    class ServerArticlesExtern
    {
        /// <summary>
        /// The callback travels with init instead of through a separate register call. It must stay
        /// referenced for as long as the library may call it.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticlesInit")]
        internal static extern void nativeServerArticlesInit(Int32 channel, API.ServerArticles.ServerArticlesInitCallBack cb);

        /// <summary>
        /// Coordinates and anchor pass to the library as they are, with no conversion on this side.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticlesShowButton")]
        internal static extern void nativeServerArticlesShowButton(Int32 channel, Int32 x, Int32 y, Int32 anchor);

        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticlesHideButton")]
        internal static extern void nativeServerArticlesHideButton(Int32 channel);

        /// <summary>
        /// total selects between two counts for the channel.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticlesGetQuantity")]
        internal static extern Int32 nativeServerArticlesGetQuantity(Int32 channel, bool total);

        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticleShow")]
        internal static extern void nativeServerArticleShow(Int32 channel);

        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticleHide")]
        internal static extern void nativeServerArticleHide(Int32 channel);

        [DllImport("hcsdkunity", EntryPoint = "nativeIsArticlesShown")]
        internal static extern bool nativeIsArticlesShown(Int32 channel);

        /// <summary>
        /// Without support on a channel, the show and button calls have nothing to act on.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeServerArticlesIsSupported")]
        internal static extern bool nativeServerArticlesIsSupported(Int32 channel);
    }
}
