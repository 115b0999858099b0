/*
 * P/Invoke declarations behind ServerTime: one registers the managed server-time callback, and the
 * other starts a request for a network passed as an int.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.API;

namespace EvreBex.Extern
{
	class ServerExtern
	{
		[DllImport("hcsdkunity", EntryPoint = "nativeSetGetServerTimeCB")]
		internal static extern void nativeSetGetServerTimeCB(API.ServerTime.GetServerTimeDelegate del);

		[DllImport("hcsdkunity", EntryPoint = "nativeGetServerTime")]
		internal static extern void nativeGetServerTime(Int32 network);  
	}

}
