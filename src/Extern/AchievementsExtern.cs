/*
 * Binds the achievement entry points of the hcsdkunity library. Two calls hand managed delegates
 * to the library as callbacks, and two start a sync or a display for a network number. A
 * registered delegate must stay referenced on the managed side for as long as the library may call
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for achievements.
    /// </summary>
    class AchievementsExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterSyncAchievementsCallBack")]
        internal static extern void nativeRegisterSyncAchievementsCallBack(API.SocialNetwork.SynchAchievementsInternalCallBack cb);

        /// <summary>
        /// The two arrays are passed as pointers that are valid only during the call, and count
        /// tells the library how many entries to read.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeProfileSyncAchievements")]
        internal static extern void nativeProfileSyncAchievements(Int32 network, Int32[] ids, Int32[] values, Int32 count, bool progressBar, bool errorMessage);

        [DllImport("hcsdkunity", EntryPoint = "nativeShowAchievements")]
        internal static extern void nativeShowAchievements(Int32 network, bool progressBar, bool errorMessage);

        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterShowAchievementsCallBack")]
        internal static extern void nativeRegisterShowAchievementsCallBack(API.SocialNetwork.ShowAchievementsCallBack cb);
    }
}
