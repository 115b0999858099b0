/*
 * Declares managed entry points into the native "hcsdkunity" library, binding each method to a
 * native export by name. These cover social-network support checks, login and logout, publishing,
 * friend lists, invites, and submitting or reading data. Network arguments are plain integers
 * passed straight to native code. Text arguments travel as raw IntPtr values, and results come
 * back through SocialNetwork delegate types registered or passed in.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.API;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for social networks. Every network argument is an integer index or id
    /// that native code interprets.
    /// </summary>
    class SocialNetworkExtern
    {
        /// <summary>
        /// The bool return values use default P/Invoke marshaling as a 4-byte Win32 BOOL, so the
        /// native export must return a value of that width.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileIsExternalNetworkURLAvailable")]
        internal static extern bool nativeProfileIsExternalNetworkURLAvailable(Int32 ext_net);
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileOpenExternalNetworkURL")]
        internal static extern void nativeProfileOpenExternalNetworkURL(Int32 ext_net);
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileIsExternalNetworkSupported")]
        internal static extern bool nativeProfileIsExternalNetworkSupported(Int32 ext_net);
        [DllImport("hcsdkunity", EntryPoint = "nativeNetworkSupported")]
        internal static extern bool nativeNetworkSupported(Int32 ext_net);
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetSocialNetworkCount")]
        internal static extern Int32 nativeProfileGetSocialNetworkCount();

        /// <summary>
        /// Returns a native string pointer; number should be below
        /// nativeProfileGetSocialNetworkCount.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetSocialNetworkName")]
        internal static extern IntPtr nativeProfileGetSocialNetworkName(Int32 number);

        /// <summary>
        /// This call returns nothing, so any friend data must reach managed code through some other
        /// path.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetFriendList")]
        internal static extern void nativeProfileGetFriendList(Int32 number, Int32 filter, Int32 scoretable, bool progressBar, bool errorMessage);

        /// <summary>
        /// A delegate handed to native code becomes a function pointer. The caller must keep a
        /// managed reference to it for as long as native code may call it, or the garbage collector
        /// can reclaim it.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterNetworkPublishCallBack")]
        internal static extern void nativeRegisterNetworkPublishCallBack(SocialNetwork.NetworkResultCallback call_back);

        /// <summary>
        /// Each IntPtr text argument is unmanaged memory that the caller allocates. It must stay
        /// valid for the duration of the call and be freed by the caller afterwards.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeSocialNetworkPublish")]
        internal static extern void nativeSocialNetworkPublish(Int32 network, IntPtr link, IntPtr name, IntPtr caption, IntPtr description, IntPtr picture, bool progressBar, bool errorMessage);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileNetworkLogout")]
        internal static extern void nativeProfileNetworkLogout(Int32 number, bool progressBar, bool errorMessage);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileNetworkLogin")]
        internal static extern void nativeProfileNetworkLogin(Int32 number, bool progressBar, bool errorMessage);

        /// <summary>
        /// The same lifetime rule applies to the login and logout callbacks: keep the delegate
        /// referenced after registering it.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterNetworkLoginCallBack")]
        internal static extern void nativeRegisterNetworkLoginCallBack(SocialNetwork.NetworkResultCallback callback);

        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterNetworkLogoutCallBack")]
        internal static extern void nativeRegisterNetworkLogoutCallBack(SocialNetwork.NetworkResultCallback callback);

        [DllImport("hcsdkunity", EntryPoint = "nativeSocialNetworkSubmitData")]
        internal static extern void nativeSocialNetworkSubmitData(Int32 network_number, IntPtr key, IntPtr value, Int32 count, bool pbar, bool errdialog);
        
        [DllImport("hcsdkunity", EntryPoint = "nativeSocialNetworkInvite")]
        internal static extern void nativeSocialNetworkInvite(Int32 network, IntPtr userId, IntPtr InvMessage, bool progressBar, bool ErrorMessage);
        
        /// <summary>
        /// The callback is passed per call rather than registered, so the caller must keep that
        /// delegate alive until native code has invoked it.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeSocialNetworkGetData")]
        internal static extern void nativeSocialNetworkGetData(Int32 network_number, IntPtr keys, Int32 keyCount, IntPtr userId, SocialNetwork.NativeSocialDataCallBack callback, bool progressBar, bool ErrorMessage);

        /// <summary>
        /// This returns a BOOL-marshaled value for the given network number.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeIsLogined")]
        internal static extern bool nativeIsLogined(Int32 number);

    }
}
