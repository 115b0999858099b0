/*
 * Wraps native social-network features behind static methods: login and logout, friend lists,
 * invites, publishing, key/value data and achievements. Each method calls the extern layer only
 * when Native.Available() is true; otherwise it returns false, 0 or null, or does nothing, apart
 * from a properties-based URL fallback. Results arrive asynchronously in the internal
 * [MonoPInvokeCallback] methods. These convert raw pointers into managed arrays or dictionaries
 * and forward them to delegates kept in static fields. The public Register* methods only store
 * those delegates, each replacing the previous one; the internal registration methods hand a
 * delegate to native code. Strings sent to native code are copied into unmanaged memory and freed
 * as soon as the call returns.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using EvreBex.Extern;
using AOT;
using System;

namespace EvreBex.API
{
    /// <summary>
    /// Social Network API
    /// </summary>
    public static class SocialNetwork
    {
        /// <summary>
        /// Target of internalShowAchievementsCallBack, set by RegisterShowAchievementsCallBack.
        /// While it is null, results are dropped.
        /// </summary>
        private static ShowAchievementsCallBack AchievementsCallBack = null;

        /// <summary>
        /// Set by RegisterSynchAchievementsCallBack. While it is null, SynchAchievementsCB returns
        /// before reading the native arrays.
        /// </summary>
        private static SynchAchievementsCallBack on_synch_achievements = null;

        /// <summary>
        /// Receives the GetData results through ProfileSocialDataCallBack. It is also called with
        /// an empty dictionary when native data is missing or count is below 1.
        /// </summary>
        private static SocialDataCallBack social_data_cb_ = null;

        #region Structures

        /// <summary>
        ///  A friend information struct
        /// </summary>
        public struct SNUser
        {
            public string name;
            public string avatarUrl;
            public string id;
            public string scores;

            public SNUser(string name, string avatarUrl, string id, string scores)
            {
                this.name = name;
                this.avatarUrl = avatarUrl;
                this.id = id;
                this.scores = scores;
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Parallel native arrays: count key string pointers, count value buffer pointers and count
        /// Int32 lengths, where entry i of each describes one pair.
        /// </summary>
        internal delegate void NativeSocialDataCallBack(IntPtr keys, IntPtr values, IntPtr vLength, int count);

        public delegate void NetworkResultCallback(int result, int network);

        public delegate void ShowAchievementsCallBack(int result);


        /// <summary>
        /// Targets of SocialNetworkLoginCallback and SocialNetworkLogoutCallback, replaced by
        /// RegisterLoginCallback and RegisterLogoutCallback.
        /// </summary>
        private static NetworkResultCallback login_cb_ = null;
        private static NetworkResultCallback logout_cb_ = null;

        /// <summary>
        /// The native friend list arrives as four ';'-separated strings, one per SNUser field, and
        /// SocialFriendListCallback parses them.
        /// </summary>
        public delegate void FriendListCallback(IntPtr names, IntPtr avatars, IntPtr ids, IntPtr scores);
        public delegate void FriendListDelegate(SNUser[] friends);
        public delegate void SocialDataCallBack(Dictionary<string, byte[]> dataPair);
        private static FriendListDelegate friend_list_cb_ = null;
        #endregion
        #region Enums

        /// <summary>
        /// Cast to int and sent unchanged to native code, so the member order fixes the values 0, 1
        /// and 2.
        /// </summary>
        public enum FriendListFilter { FRIENDLIST_FILTER_ALL, FRIENDLIST_FILTER_APP_USERS_ONLY, FRIENDLIST_FILTER_APP_USERS_EXCLUDE };

        /// <summary>
        /// Network identifier enumeration
        /// </summary>
        public enum SocialNetworkProfiler
        {
            /// <summary>
            /// These values reach native code as ints: FACEBOOK is 0 and each later member is one
            /// higher, up to YOURCRAFT at 5. Reordering the members changes what native code
            /// receives.
            /// </summary>
            FACEBOOK = 0,
            GAMECENTER,
            GOOGLE_PLAY_GAMES,
            FAKE,
            VK,
            YOURCRAFT
        }

        /// <summary>
        /// External Network identifier enumeration (Used for Invites)
        /// </summary>
        public enum SocialNetworks
        {
            /// <summary>
            /// Cast to int for native calls and for the "SSURL" property key, so
            /// EXTERNAL_NETWORK_VKONTAKTE is 0 and EXTERNAL_NETWORK_MAILRU is 3.
            /// </summary>
            EXTERNAL_NETWORK_VKONTAKTE,
            EXTERNAL_NETWORK_FACEBOOK,
            EXTERNAL_NETWORK_TWITTER,
            EXTERNAL_NETWORK_MAILRU
        }
        #endregion

        #region External Network Methods

        /// <summary>
        /// Without the library, a network counts as available when the property "SSURL" plus its
        /// number (for example "SSURL2") has a non-null value.
        /// </summary>
        internal static bool IsExternalNetworkUrlAvailable(int ext_net)
        {
            if (Native.Available())
            {
                return SocialNetworkExtern.nativeProfileIsExternalNetworkURLAvailable(ext_net);
            }
            else
            {
			    string string_net_number = "SSURL" + ext_net;

                string res = Properties.Get(string_net_number, null);
                if (res != null)
                {
                    return true;
                }
                return false;
            }            
        }
        #endregion

        #region Network Methods

        public static int ProfileGetSocialNetworkCount()
        {
            if (Native.Available())
            {
                return SocialNetworkExtern.nativeProfileGetSocialNetworkCount();
            }
            else
            {
                // Returns 0 without the library.
                return 0;
            }
        }

        /// <summary>
        /// Nothing is returned here. The arguments reach native code in the order net, filter,
        /// table, pBar, errMessage, so table moves from last to third. The default table of -1 is
        /// passed through as is.
        /// </summary>
        public static void GetFriendList(SocialNetworkProfiler net, FriendListFilter filter, bool pBar, bool errMessage, int table = -1)
        {
            if (Native.Available())
            {
                Debug.Log("profileGetFriendList start");
                SocialNetworkExtern.nativeProfileGetFriendList((int)net, (int)filter, table, pBar, errMessage);
            }
        }

        /// <summary>
        /// The enum is sent as its int value. Without the library the call is skipped silently.
        /// </summary>
        public static void ProfileSocialNetworkLogout(SocialNetworkProfiler number, bool progressBar, bool errorMessage)
        {
            if (Native.Available())
            {
                SocialNetworkExtern.nativeProfileNetworkLogout((int)number, progressBar, errorMessage);
            }
        }

        public static void ProfileSocialNetworkLogin(SocialNetworkProfiler number, bool progressBar, bool errorMessage)
        {
            if (Native.Available())
            {
                SocialNetworkExtern.nativeProfileNetworkLogin((int)number, progressBar, errorMessage);
            }
        }

        /// <summary>
        /// Unlike RegisterLoginCallback, which only stores a managed delegate, this passes the
        /// delegate itself to native code, and only when the library is available.
        /// </summary>
        internal static void ProfileRegisterNetworkLoginCallBack(NetworkResultCallback callback)
        {
            if (Native.Available())
            {
                SocialNetworkExtern.nativeRegisterNetworkLoginCallBack(callback);
            }
        }

        internal static void ProfileRegisterNetworkLogoutCallBack(NetworkResultCallback callback)
        {
            if (Native.Available())
            {
                SocialNetworkExtern.nativeRegisterNetworkLogoutCallBack(callback);
            }
        }

        /// <summary>
        /// The user id and the message are copied into unmanaged memory and freed right after the
        /// native call returns, so native code must copy them. Only user.id is sent; the other
        /// SNUser fields are ignored.
        /// </summary>
        internal static void ProfileSocialNetworkInvite(int network, string message, bool progressBar, bool ErrorMessage, SNUser user)
        {
            if (!Native.Available())
            {
                return;
            }

            IntPtr user_id_ptr = Tools.Convert.StringToPtr(user.id);
            IntPtr message_ptr = Tools.Convert.StringToPtr(message);

            SocialNetworkExtern.nativeSocialNetworkInvite(network, user_id_ptr, message_ptr, progressBar, ErrorMessage);

            Debug.Log("nativeSocialNetworkInvite native fin? clear memory...");
            Marshal.FreeHGlobal(user_id_ptr);
            Marshal.FreeHGlobal(message_ptr);
        }


        public static bool IsLogined(SocialNetworkProfiler number)
        {
            if (Native.Available())
            {
                // Returns false without the library.
                return SocialNetworkExtern.nativeIsLogined((int)number);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// There is no fallback without the library, unlike OpenExternalNetworkUrl.
        /// </summary>
        public static void OpenMoreGamesUrl()
        {
            if (Native.Available())
            {
                EvreBex.Extern.Profile.nativeProfileOpenMoreGamesURL();
            }
        }

        /// <summary>
        /// Forwards a native login result to login_cb_. If none is registered, the result is
        /// dropped.
        /// </summary>
        [MonoPInvokeCallback(typeof(NetworkResultCallback))]
        internal static void SocialNetworkLoginCallback(int result, int network)
        {
            if (login_cb_ != null)
                login_cb_(result, network);
        }

        [MonoPInvokeCallback(typeof(NetworkResultCallback))]
        internal static void SocialNetworkLogoutCallback(int result, int network)
        {
            if (logout_cb_ != null)
                logout_cb_(result, network);
        }

        /// <summary>
        /// Builds one SNUser per index from four parallel lists, sized to the longest list. For
        /// example, names "Ann;Bob", ids "1;2;3", avatars "" and scores "5" give 3 users. User 2
        /// has name "", id "3" and score "". Every avatarUrl is "".
        /// </summary>
        [MonoPInvokeCallback(typeof(FriendListCallback))]
        internal static void SocialFriendListCallback(IntPtr names, IntPtr avatars, IntPtr ids, IntPtr scores)
        {
            if (friend_list_cb_ == null)
                return;

            // Each field is converted on its own. A null or empty result leaves its array null
            // instead of holding one empty entry.
            string n = Tools.Convert.PtrToString(names, true);
            string a = Tools.Convert.PtrToString(avatars, true);
            string i = Tools.Convert.PtrToString(ids, true);
            string s = Tools.Convert.PtrToString(scores, true);

            int size = 0;
            string[] names_s = null;
            string[] avatars_s = null;
            string[] ids_s = null;
            string[] scores_s = null;

            char[] delimiters = new char[] { ';' };

            // Empty fields between delimiters are kept, so a friend with an empty field keeps the
            // later entries of that list in place. An empty string is an empty list.
            if (!string.IsNullOrEmpty(n))
                names_s = n.Split(delimiters, StringSplitOptions.None);

            if (!string.IsNullOrEmpty(a))
                avatars_s = a.Split(delimiters, StringSplitOptions.None);

            if (!string.IsNullOrEmpty(i))
                ids_s = i.Split(delimiters, StringSplitOptions.None);

            if (!string.IsNullOrEmpty(s))
                scores_s = s.Split(delimiters, StringSplitOptions.None);

            // The size is the longest of the non-null lists. When all four are null, it stays 0
            // and an empty array is still delivered.
            size = 0;
            if (names_s != null && names_s.Length > size) size = names_s.Length;
            if (avatars_s != null && avatars_s.Length > size) size = avatars_s.Length;
            if (ids_s != null && ids_s.Length > size) size = ids_s.Length;
            if (scores_s != null && scores_s.Length > size) size = scores_s.Length;

            Debug.Log("namesp.Length = " + (names_s != null ? names_s.Length : 0));
            SNUser[] users = new SNUser[size];

            for (int l = 0; l < users.Length; ++l)
            {
                // A list that is null, or shorter than the longest one, gives "" to the users past
                // its end.
                if (names_s != null && l < names_s.Length)
                    users[l].name = names_s[l];
                else
                    users[l].name = "";

                if (avatars_s != null && l < avatars_s.Length)
                    users[l].avatarUrl = avatars_s[l];
                else
                    users[l].avatarUrl = "";

                if (ids_s != null && l < ids_s.Length)
                    users[l].id = ids_s[l];
                else
                    users[l].id = "";

                if (scores_s != null && l < scores_s.Length)
                    users[l].scores = scores_s[l];
                else
                    users[l].scores = "";
            }
            
            Debug.Log("friends.Length = " + users.Length);
            friend_list_cb_(users);
        }

        /// <summary>
        /// Stores the delegate used by ProfileSocialDataCallBack, replacing any earlier one.
        /// </summary>
        public static void RegisterGetDataCallback(SocialDataCallBack cb)
        {
            social_data_cb_ = cb;
        }
        #region New Callback model

        /// <summary>
        /// Only stores the delegate. Native code reaches it through SocialNetworkLoginCallback.
        /// </summary>
        public static void RegisterLoginCallback(NetworkResultCallback cb)
        {
            login_cb_ = cb;
        }

        public static void RegisterLogoutCallback(NetworkResultCallback cb)
        {
            logout_cb_ = cb;
        }
        #endregion

        /// <summary>
        /// Replaces any earlier delegate. SocialFriendListCallback skips parsing entirely while
        /// this is null.
        /// </summary>
        public static void RegisterFriendListCallback(FriendListDelegate cb)
        {
            friend_list_cb_ = cb;
        }

        #region Others

        /// <summary>
        /// In the editor this returns at once, so neither the native call nor the URL fallback
        /// runs. With the library, availability is checked first and an unavailable network only
        /// logs a message. Without the library, the URL comes from the properties store.
        /// </summary>
        public static void OpenExternalNetworkUrl(SocialNetworks ext_net)
        {
            if (Application.isEditor)
            {
                return;
            }

            if (Native.Available())
            {
                if (IsExternalNetworkUrlAvailable((int)ext_net) == false)
                {
                    Debug.Log("[ProfileManager::openExternalNetworkURL]Network is not available!!!!!");
                    return;
                }

                SocialNetworkExtern.nativeProfileOpenExternalNetworkURL((int)ext_net);
            }
            else
            {
                // For example, EXTERNAL_NETWORK_TWITTER gives the key "SSURL2".
                string string_net_number = "SSURL" + (int)ext_net;
                // With null as the default, a missing key opens nothing.
                var res = Properties.Get(string_net_number, null);

                if (res != null)
                {
                    Application.OpenURL(res);
                } else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sends an SNUser whose four fields are empty strings, so native code receives an empty
        /// id.
        /// </summary>
        public static void Invite(SocialNetworkProfiler network_number, string message, bool progressBar, bool ErrorMessage)
        {
            SocialNetwork.SNUser user = new SocialNetwork.SNUser("", "", "", "");
            Invite(network_number, message, user, progressBar, ErrorMessage);
        }

        public static void Invite(SocialNetworkProfiler network_number, string message, SNUser user, bool progressBar, bool ErrorMessage)
        {
            ProfileSocialNetworkInvite((int)network_number, message, progressBar, ErrorMessage, user);
        }

        /// <summary>
        /// The key and a copy of data, a block of data.Length bytes, are placed in unmanaged memory
        /// and freed after the native call returns. Once the library is available, data must be
        /// non-null, because its Length is read before any copy.
        /// </summary>
        public static void SubmitData(SocialNetworkProfiler network_number, string key, byte[] data, bool progressBar, bool errorDialog)
        {
            if (!Native.Available())
            {
                return;
            }

            IntPtr key_ptr = Tools.Convert.StringToPtr(key);
            IntPtr data_ptr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, data_ptr, data.Length);

            SocialNetworkExtern.nativeSocialNetworkSubmitData((int)network_number, key_ptr, data_ptr, data.Length, progressBar, errorDialog);

            Marshal.FreeHGlobal(key_ptr);
            Marshal.FreeHGlobal(data_ptr);
        }

        /// <summary>
        /// Uses a user whose fields are all null, so StringToPtr receives a null id.
        /// </summary>
        public static void GetData(SocialNetworkProfiler network, string[] keys, bool progressBar, bool ErrorMessage)
        {
            SNUser user = new SNUser { id = null };
            GetData(network, user, keys, progressBar, ErrorMessage);
        }

        /// <summary>
        /// Nothing is returned. Results come through ProfileSocialDataCallBack, passed as an
        /// argument to the native call. After the call, keys_ptr goes back through PtrToStringArray
        /// with true, and the resulting array is discarded.
        /// </summary>
        public static void GetData(SocialNetworkProfiler network, SNUser user, string[] keys, bool progressBar, bool Messages)
        {
            if (!Native.Available())
            {
                return;
            }
            int keys_count;
            IntPtr keys_ptr = Tools.Convert.StringArrayToPtr(keys, out keys_count);
            IntPtr user_id_ptr = Tools.Convert.StringToPtr(user.id);

            Debug.Log("nativeSocialNetworkGetData chall");
            SocialNetworkExtern.nativeSocialNetworkGetData((int)network, keys_ptr, keys_count, user_id_ptr,
                ProfileSocialDataCallBack, progressBar, Messages);

            Debug.Log("nativeSocialNetworkGetData release memory");
            Marshal.FreeHGlobal(user_id_ptr);
            Tools.Convert.PtrToStringArray(keys_ptr, keys_count, true);
        }

        /// <summary>
        /// This method frees, with Marshal.FreeHGlobal, the value buffers, the values array and the
        /// lengths array it receives. The keys go through PtrToStringArray with true. For example,
        /// count 2 with lengths [3, 0] yields a 3-byte array and an empty array.
        /// </summary>
        [MonoPInvokeCallback(typeof(NativeSocialDataCallBack))]
        private static void ProfileSocialDataCallBack(IntPtr keys, IntPtr values, IntPtr vLength, Int32 count)
        {
            Debug.Log("profileSocialDataCallBack internal cb");
            // Built first so that an empty dictionary can be returned for an empty or failed
            // result.
            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>();

            if ((keys == IntPtr.Zero) || (values == IntPtr.Zero) || (vLength == IntPtr.Zero) || (count < 1))
            {
                if (social_data_cb_ != null)
                    social_data_cb_(result);
                return;
            }
            // Lengths are copied as Int32 and value pointers as IntPtr, so native code must lay
            // them out with those sizes.
            string[] keys_array = Tools.Convert.PtrToStringArray(keys, count, true);
            Int32 [] lengths = new int[count];
            Marshal.Copy(vLength, lengths, 0, count);
            Debug.Log("profileSocialDataCallBack Copy byte IntPtrs");
            IntPtr[] ptrs = new IntPtr[count];
            Marshal.Copy(values, ptrs, 0, count);
            Debug.Log("profileSocialDataCallBack Copy bytes from IntPtrs");
            for (int i = 0; i < count; i++)
            {
                byte[] r = new byte[lengths[i]];
                Marshal.Copy(ptrs[i], r, 0, lengths[i]);
                // A repeated key keeps its last value.
                result[keys_array[i]] = r;
            }
            Debug.Log("profileSocialDataCallBack release memory");
            // The buffers are freed only after every value has been copied into a managed array.
            for (int i = 0; i < count; i++)
                Marshal.FreeHGlobal(ptrs[i]);
            Marshal.FreeHGlobal(values);
            Marshal.FreeHGlobal(vLength);

            // The memory above is already freed, so a missing delegate loses only the result.
            if (social_data_cb_ == null)
            {
                Debug.Log("profileSocialDataCallBack:  CallBack == NULL");
                return;
            }

            Debug.Log("profileSocialDataCallBack call cb");
            social_data_cb_(result);
        }

        public static bool ExternalNetworkSupported(SocialNetworks ext_net)
        {
            if (Native.Available())
            {
                // Returns false without the library.
                return SocialNetworkExtern.nativeProfileIsExternalNetworkSupported((int)ext_net);
            }
            else
            {
                return false;
            }
        }



        public static string GetSocialNetworkName(SocialNetworkProfiler number)
        {
            if (Native.Available())
            {
                // Returns null without the library.
                return Tools.Convert.PtrToString(SocialNetworkExtern.nativeProfileGetSocialNetworkName((int)number), true);
            }
            else
            {
                return null;
            }
        }

        public static void RegisterPublishCB(NetworkResultCallback call_back)
        {
            if (Native.Available())
            {
                // Hands the delegate to native code. Nothing is stored in a static field here.
                SocialNetworkExtern.nativeRegisterNetworkPublishCallBack(call_back);
            }
        }

        /// <summary>
        /// Any argument may be null and is handed to StringToPtr. The five pointers are freed
        /// after the native call, so native code must copy them first.
        /// </summary>
        public static void Publish(
            SocialNetworkProfiler network,
            string link,
            string name,
            string caption,
            string description,
            string picture,
            bool progressBar,
            bool errorMessage)
        {

            // Without the library no memory is allocated, so there is nothing to free.
            if (!Native.Available())
            {
                return;
            }
            IntPtr link_ptr = Tools.Convert.StringToPtr(link);
            IntPtr name_ptr = Tools.Convert.StringToPtr(name);
            IntPtr caption_ptr = Tools.Convert.StringToPtr(caption);
            IntPtr description_ptr = Tools.Convert.StringToPtr(description);
            IntPtr picture_ptr = Tools.Convert.StringToPtr(picture);

            SocialNetworkExtern.nativeSocialNetworkPublish(
                (int)network,
                link_ptr,
                name_ptr,
                caption_ptr,
                description_ptr,
                picture_ptr,
                progressBar,
                errorMessage);

            Marshal.FreeHGlobal(link_ptr);
            Marshal.FreeHGlobal(name_ptr);
            Marshal.FreeHGlobal(caption_ptr);
            Marshal.FreeHGlobal(description_ptr);
            Marshal.FreeHGlobal(picture_ptr);
        }


        #region New Achievements

        /// <summary>
        /// Forwards the native show-achievements result to AchievementsCallBack, or drops it while
        /// that is null.
        /// </summary>
        [MonoPInvokeCallback(typeof(ShowAchievementsCallBack))]
        internal static void internalShowAchievementsCallBack(int result)
        {
            if (AchievementsCallBack != null)
                AchievementsCallBack(result);
        }

        public static void RegisterSynchAchievementsCallBack(SynchAchievementsCallBack cb)
        {
            on_synch_achievements = cb;
        }

        public static void RegisterShowAchievementsCallBack(ShowAchievementsCallBack cb)
        {
            AchievementsCallBack = cb;
        }

        /// <summary>
        /// The native sync result is two parallel int arrays of count entries each: ids and their
        /// values.
        /// </summary>
        internal delegate void SynchAchievementsInternalCallBack(int result, IntPtr id, IntPtr value, int count);
        public delegate void SynchAchievementsCallBack(int result, Dictionary<int, int> achievements);

        /// <summary>
        /// Copies count ints from each pointer and pairs them by index. Ids [1, 2] with values [10,
        /// 20] give {1: 10, 2: 20}. Dictionary.Add throws on a repeated id, and then
        /// on_synch_achievements is not called.
        /// </summary>
        [MonoPInvokeCallback(typeof(SynchAchievementsInternalCallBack))]
        internal static void SynchAchievementsCB(int result, IntPtr id, IntPtr value, int count)
        {
            if (on_synch_achievements == null)
                return;

            Dictionary<int, int> res = new Dictionary<int, int>();

            int[] ids = new int[count];
            int[] values = new int[count];

            Marshal.Copy(id, ids, 0, count);
            Marshal.Copy(value, values, 0, count);

            for (int i = 0; i < count; ++i)
                res.Add(ids[i], values[i]);

            on_synch_achievements(result, res);
        }

        /// <summary>
        /// Passes the delegate to native code, and only when the library is available.
        /// </summary>
        internal static void RegisterSyncAchievementsCallBack(SynchAchievementsInternalCallBack cb)
        {
            if (Native.Available())
            {
                AchievementsExtern.nativeRegisterSyncAchievementsCallBack(cb);
            }
        }

        /// <summary>
        /// Flattens the dictionary into two parallel arrays in its enumeration order, so index i
        /// pairs a key with its value. {5: 1, 7: 3} becomes ids [5, 7], values [1, 3], with count
        /// 2. Once the library is available, achievements must be non-null.
        /// </summary>
        public static void ProfileSyncAchievements(SocialNetworkProfiler socialNetwork, Dictionary<int, int> achievements, bool progressBar, bool errorMessage)
        {
            if (!Native.Available())
            {
                return;
            }
            // Value of achievements
            int[] achievements_id = new int[achievements.Count];
            int[] achievements_value = new int[achievements.Count];

            int i = 0;
            foreach (var item in achievements)
            {
                achievements_id[i] = item.Key;
                achievements_value[i] = item.Value;
                ++i;
            }

            Debug.Log("Start nativeProfileSyncAchievements");

            AchievementsExtern.nativeProfileSyncAchievements((int)socialNetwork, achievements_id, achievements_value, achievements.Count, progressBar, errorMessage);
        }

        public static void ShowAchievements(SocialNetworkProfiler network, bool progressBar, bool errorMessage)
        {
            if (Native.Available())
            {
                // Without the library nothing is shown and no result callback follows from this
                // call.
                AchievementsExtern.nativeShowAchievements((int)network, progressBar, errorMessage);
            }
        }

        internal static void RegisterShowAchievementsCallback(ShowAchievementsCallBack callback)
        {
            if (Native.Available())
            {
                AchievementsExtern.nativeRegisterShowAchievementsCallBack(callback);
            }
        }

        #endregion


        public static bool NetworkSupported(SocialNetworkProfiler ext_net)
        {
            if (Native.Available())
            {
                // Returns false without the library.
                return SocialNetworkExtern.nativeNetworkSupported((int)ext_net);
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion
    }
}
