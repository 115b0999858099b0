/*
 * Bridges leaderboard calls to native code. SubmitScores and GetScores send requests, and results
 * come back through native callbacks. Those callbacks are converted and passed on to delegates set
 * by RegisterSubmitScoreCallBack and RegisterGetScoresCallBack. The internal registration methods
 * must hand InternalSubmitScoreCallBack and InternalGetScoresCallBack to native code for any
 * result to arrive.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.Extern;
using EvreBex.Tools;
using UnityEngine;
using AOT;

using Convert = EvreBex.Tools.Convert;


namespace EvreBex.API
{
	/// <summary>
	/// Class for interactions with scores
	/// </summary>
	public static class Scores
	{

		internal static void RegisterInternalSubmitScoreCallBack(SubmitScoreCallBack cb)
		{
			if (Native.Available())
				ScoresExtern.nativeRegisterSubmitScoreCallBack(cb);
		}
		
		internal static void RegisterInternalGetScoresCallBack(GetScoresInternalCallBack cb)
		{
			if (Native.Available())
				ScoresExtern.nativeRegisterOnGetScoresCallBack(cb);
		}



		[MonoPInvokeCallback(typeof(SubmitScoreCallBack))]
		internal static void InternalSubmitScoreCallBack(int result, int global, int month, int week)
		{
			if (on_submit_scores == null)
				Debug.LogError("SubmitScoreCallBack in null");
			else
				on_submit_scores(result, global, month, week);
		}

		/// <summary>
		/// Reads positions as count ints, and names and scores as count strings each, then joins
		/// them by index into Score structs. own marks the current user's entry when it is above
		/// -1. For example, count 3 with own 1 flags the second record.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetScoresInternalCallBack))]
		internal static void InternalGetScoresCallBack(
			int result, 
			IntPtr positions, 
			IntPtr names, 
			IntPtr scores, 
			int count, 
			int own)
		{
			Debug.Log("InternalGetScoresCallBack challed");
			if (on_get_scores == null)
			{
				Debug.LogError("GetScoresCallBack is null");
			}
			else
			{
				// Zero records give the delegate null rather than an empty array, while result
				// still passes through.
				if (count == 0)
				{
					Debug.LogError("GetScores return 0 records");
					on_get_scores(result, null);
					return;
				}
				int[] buff_positions = new int[count];
				string[] namesArray = Convert.PtrToStringArray(names, count, true);
				string[] scoresArray = Convert.PtrToStringArray(scores, count, true);
				Score[] result_scores = new Score[count];
				
				Marshal.Copy(positions, buff_positions, 0, count);
				
				for (int i = 0; i < count; i++)
				{
					result_scores[i].Name = namesArray[i];
					result_scores[i].Position = buff_positions[i];
					result_scores[i].Points = scoresArray[i];
					result_scores[i].User = false;
				}
				
				// own must be below count, or indexing result_scores throws.
				if(own>-1)
					result_scores[own].User=true;
				
				on_get_scores(result, result_scores);
			}
		}
		
		public static void RegisterGetScoresCallBack(GetScoresCallBack cb)
		{
			on_get_scores = cb;
		}
		
		public static void RegisterSubmitScoreCallBack(SubmitScoreCallBack cb)
		{
			on_submit_scores = cb;
		}

		
		/// <summary>
		/// network is passed as its integer value, and the two flags are forwarded unchanged.
		/// </summary>
		public static void SubmitScores(int tableid, int score, SocialNetwork.SocialNetworkProfiler network, bool progressBar, bool errorMessage)
		{
			if (Native.Available())
				ScoresExtern.nativeSubmitScores(tableid, score, (int)network, progressBar, errorMessage);
		}
		
		/// <summary>
		/// Offsets and counts go to native code unchecked. Results arrive later through
		/// InternalGetScoresCallBack, not as a return value.
		/// </summary>
		public static void GetScores(
			int tableId, 
			SocialNetwork.SocialNetworkProfiler network,
			int topOffset,
			int topCount,
			int aboveCount,
			int belowCount, 
			bool progressBar, 
			bool errorMessage)
		{
			if (Native.Available())
				ScoresExtern.nativeGetScores(tableId, (int)network, topOffset, topCount, aboveCount, belowCount, progressBar, errorMessage);
		}

		public delegate void SubmitScoreCallBack(int result, int global, int month, int week);
		private static GetScoresCallBack on_get_scores = null;
		private static SubmitScoreCallBack on_submit_scores = null;
		public delegate void GetScoresCallBack(int result, Score[] scores);
		internal delegate void GetScoresInternalCallBack(
			int result, 
			IntPtr positions, 
			IntPtr names, 
			IntPtr scores, 
			int count, 
			int own);

		/// <summary>
		/// Points keeps the string form received from native code. User is true only for the entry
		/// at index own.
		/// </summary>
		public struct Score 
		{
			public int Position;
			public string Name;	 
			public string Points;
			public bool User;
		}
	}
}
