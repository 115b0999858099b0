/*
 * Registers a managed callback with native code and starts server-time requests. The callback
 * receives the time as a 64-bit value together with a result flag. Both calls do nothing without
 * the native library.
 */
using System;
namespace EvreBex.API
{
	
	public static class ServerTime
	{
		public delegate void GetServerTimeDelegate(Int64 time, bool result);
		public static void SetGetServerTimeCB(GetServerTimeDelegate del)
		{
            if (EvreBex.Extern.Native.Available())
                EvreBex.Extern.ServerExtern.nativeSetGetServerTimeCB(del);
		}
		public static void GetServerTime(SocialNetwork.SocialNetworkProfiler network)
		{
            if (EvreBex.Extern.Native.Available())
                EvreBex.Extern.ServerExtern.nativeGetServerTime((int) network);
		}
	}
}
