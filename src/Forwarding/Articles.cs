/*
 * Wraps every server article call in a Native.Available() check so that the SDK can run without
 * the plugin loaded. In that case the void calls are skipped, the quantity becomes 0, and both
 * bool queries become false. Callers therefore see an unsupported channel with no articles and
 * nothing shown.
 */
using EvreBex.Extern;

namespace EvreBex.Forwarding
{
    /// <summary>
    /// Forwards the server articles calls to the native plugin; without it there are no articles.
    /// </summary>
    internal static class Articles
    {
        /// <summary>
        /// Skipping init without the plugin also means cb is never called, so code waiting on it
        /// must not depend on the callback arriving.
        /// </summary>
        internal static void ServerArticlesInit(int channel, API.ServerArticles.ServerArticlesInitCallBack cb)
        {
            if (Native.Available())
                ServerArticlesExtern.nativeServerArticlesInit(channel, cb);
        }

        /// <summary>
        /// Without the plugin the button request is dropped silently, with no error returned.
        /// </summary>
        internal static void ServerArticlesShowButton(int channel, int x, int y, int anchor)
        {
            if (Native.Available())
                ServerArticlesExtern.nativeServerArticlesShowButton(channel, x, y, anchor);
        }

        internal static void ServerArticlesHideButton(int channel)
        {
            if (Native.Available())
                ServerArticlesExtern.nativeServerArticlesHideButton(channel);
        }

        /// <summary>
        /// Returns 0 for either value of total when the plugin is absent.
        /// </summary>
        internal static int ServerArticlesGetQuantity(int channel, bool total)
        {
            if (!Native.Available())
                return 0;
            return ServerArticlesExtern.nativeServerArticlesGetQuantity(channel, total);
        }

        internal static void ServerArticleShow(int channel)
        {
            if (Native.Available())
                ServerArticlesExtern.nativeServerArticleShow(channel);
        }

        internal static void ServerArticleHide(int channel)
        {
            if (Native.Available())
                ServerArticlesExtern.nativeServerArticleHide(channel);
        }

        /// <summary>
        /// False without the plugin, which matches the show calls being skipped.
        /// </summary>
        internal static bool IsArticlesShown(int channel)
        {
            if (!Native.Available())
                return false;
            return ServerArticlesExtern.nativeIsArticlesShown(channel);
        }

        /// <summary>
        /// False without the plugin, so callers that check support first never reach the skipped
        /// calls.
        /// </summary>
        internal static bool ServerArticlesIsSupported(int channel)
        {
            if (!Native.Available())
                return false;
            return ServerArticlesExtern.nativeServerArticlesIsSupported(channel);
        }
    }
}
