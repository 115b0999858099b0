/*
 * Binds the profile side of hcsdkunity. Several calls hand managed delegates to the library, a
 * group manages local profiles by index or name, and the rest save and load locally and on a
 * server. Server saves, loads, deletes and the existence check all return void. Their outcome can
 * only come back through the delegates set with the register and set calls, so those go in before
 * the operation starts. Profiles are addressed by index into a list of nativeProfileGetProfileQty
 * entries, one of which is active.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for local profiles, their saves and the server saves. The name
    /// returned by nativeProfileGetNameByIndex stays the plugin's.
    /// </summary>
    class Profile
    {
        /// <summary>
        /// Every delegate passed in this class is kept by the library and called later. The managed
        /// side must hold a reference to it, or the garbage collector may free the marshaled
        /// function pointer.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterFriendListCallBack")]
        internal static extern void nativeRegisterFriendListCallBack(API.SocialNetwork.FriendListCallback callback);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileRegisterLoadCallback")]
        internal static extern void nativeProfileRegisterLoadCallback(API.Profile.LoadInternalDelegate cb);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileRegisterSaveCallback")]
        internal static extern void nativeProfileRegisterSaveCallback(API.Profile.SaveInternalDelegate cb);

        /// <summary>
        /// The server-load callback uses the same delegate type as the local load callback.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfieRegisterLoadFromServerCallback")]
        internal static extern void nativeProfieRegisterLoadFromServerCallback(API.Profile.LoadInternalDelegate cb);

        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterSaveToServerCB")]
        internal static extern void nativeRegisterSaveToServerCB(API.Profile.SaveInternalDelegate cb);

        /// <summary>
        /// nativeProfileIsServerSaveExists returns void, so its answer has to arrive through a
        /// delegate such as this BoolParamDelegate.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeSetServerSaveExistsCB")]
        internal static extern void nativeSetServerSaveExistsCB(API.Profile.BoolParamDelegate cb);

        /// <summary>
        /// The two result setters use one delegate type, ResultDelegate, one for the server save
        /// and one for the server load.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeSetSaveToServerResult")]
        internal static extern void nativeSetSaveToServerResult(API.Profile.ResultDelegate cb);

        [DllImport("hcsdkunity", EntryPoint = "nativeSetLoadFromServerResult")]
        internal static extern void nativeSetLoadFromServerResult(API.Profile.ResultDelegate cb);

        /// <summary>
        /// Scores are looked up per table id.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetScore")]
        internal static extern Int32 nativeProfileGetScore(Int32 table_id);

        /// <summary>
        /// Local save and reload return void as well, so their outcome reaches managed code through
        /// the load and save callbacks registered above.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileSave")]
        internal static extern void nativeProfileSave();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileReload")]
        internal static extern void nativeProfileReload();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileSaveToServer")]
        internal static extern void nativeProfileSaveToServer();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileLoadFromServer")]
        internal static extern void nativeProfileLoadFromServer();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileDeleteServerSave")]
        internal static extern void nativeProfileDeleteServerSave();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileIsServerSaveExists")]
        internal static extern void nativeProfileIsServerSaveExists();

        /// <summary>
        /// The name goes in as a native string pointer, and the int result is the library's answer
        /// for the new profile.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileNewProfile")]
        internal static extern Int32 nativeProfileNewProfile(IntPtr name);

        /// <summary>
        /// Takes a network number, as the achievement calls do, and returns nothing.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeActiveProfileGetInfo")]
        internal static extern void nativeActiveProfileGetInfo(Int32 network);

        /// <summary>
        /// Checking the name first lets a caller avoid creating or renaming to a name that is
        /// already taken.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileNameExists")]
        internal static extern bool nativeProfileNameExists(IntPtr name);

        /// <summary>
        /// Activation by index reports success as a bool, while stepping with ActivatePrev and
        /// ActivateNext returns an index.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileActivateProfile")]
        internal static extern bool nativeProfileActivateProfile(Int32 index);

        /// <summary>
        /// Name lookup and nativeProfileGetNameByIndex convert between the two ways of addressing a
        /// profile.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetIndexByName")]
        internal static extern Int32 nativeProfileGetIndexByName(IntPtr name);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileIsMoreGamesSupported")]
        internal static extern bool nativeProfileIsMoreGamesSupported();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetNameByIndex")]
        internal static extern IntPtr nativeProfileGetNameByIndex(Int32 index);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileRenameActiveProfile")]
        internal static extern bool nativeProfileRenameActiveProfile(IntPtr new_name);

        /// <summary>
        /// Each step returns the index that is active afterwards.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileActivatePrev")]
        internal static extern Int32 nativeProfileActivatePrev();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileActivateNext")]
        internal static extern Int32 nativeProfileActivateNext();

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetProfileQty")]
        internal static extern Int32 nativeProfileGetProfileQty();

        /// <summary>
        /// The active index is what the name lookup needs when printing the current profile.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileGetActiveProfileIndex")]
        internal static extern Int32 nativeProfileGetActiveProfileIndex();

        /// <summary>
        /// Both deletions return an int, so read the quantity and active index again after
        /// deleting.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileDeleteProfile")]
        internal static extern Int32 nativeProfileDeleteProfile(Int32 index);

        [DllImport("hcsdkunity", EntryPoint = "nativeProfileDeleteActiveProfile")]
        internal static extern Int32 nativeProfileDeleteActiveProfile();

        /// <summary>
        /// Opens a URL in the library and returns nothing. nativeProfileIsMoreGamesSupported
        /// answers beforehand whether the feature exists.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileOpenMoreGamesURL")]
        internal static extern void nativeProfileOpenMoreGamesURL();
    }
}
