/*
 * P/Invoke declarations for submitting scores, fetching score ranges and registering the managed
 * callbacks that receive results; the callback delegate types are declared in API.Scores.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.API;
using EvreBex.Tools;

namespace EvreBex.Extern
{
    class ScoresExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeSubmitScores")]
        internal static extern void nativeSubmitScores(System.Int32 tableid, Int32 score, Int32 network, bool progressBar, bool errorMessage);

        /// <summary>
        /// A delegate passed to native code must stay referenced on the managed side for as long as
        /// native code may call it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterSubmitScoreCallBack")]
        internal static extern void nativeRegisterSubmitScoreCallBack(API.Scores.SubmitScoreCallBack cb);

        [DllImport("hcsdkunity", EntryPoint = "nativeRegisterOnGetScoresCallBack")]
        internal static extern void nativeRegisterOnGetScoresCallBack(API.Scores.GetScoresInternalCallBack cb);

        /// <summary>
        /// A fetch is described by table id, network, a top range given as offset and count, and
        /// how many entries to take above and below.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeGetScores")]
        internal static extern void nativeGetScores(Int32 tableId, Int32 network, Int32 topOffset, Int32 topCount, Int32 aboveCount, Int32 belowCount, bool progressBar, bool errorMessage);
    }
}
