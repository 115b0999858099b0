/*
 * Wraps native device queries. When the native library is unavailable, each query returns a
 * neutral value instead: false, an empty string or a default struct. ConnectionInfoType reads a
 * native struct through a raw sequential-layout mirror. It copies the fields into a managed
 * struct, turning the integer flag into a bool and the two ANSI string pointers into strings.
 */
using System;
using System.Runtime.InteropServices;
using EvreBex.Tools;
using UnityEngine;

namespace EvreBex.API
{
    static public class Device
    {
		/// <summary>
		/// The field order and types must match the native struct exactly, because PtrToStructure
		/// reads the memory sequentially. typeString and subtypeString are char pointers, read
		/// later as ANSI strings.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]

		internal struct ConnectionDetailsRaw
		{
			internal Int32 connected;
			internal Int32 type;
			internal IntPtr typeString;
			internal Int32 subtype;
			internal IntPtr subtypeString;
		};

		public struct ConnectionDetails
		{
			public Boolean connected;
			public Int32 type;
			public string typeString;
			public Int32 subtype;
			public string subtypeString;
		};

		internal static bool IsScreenBlocked()
		{
			if (!EvreBex.Extern.Native.Available())
			{	return false;
			}
			return EvreBex.Extern.DeviceExtern.nativeIsScreenBlocked();
		}

		public static String GetDeviceID()
		{
			if (!EvreBex.Extern.Native.Available())
				return "";
			return EvreBex.Tools.Convert.PtrToString(EvreBex.Extern.DeviceExtern.nativeGetDeviceID(), true);
		}

		public static ConnectionDetails ConnectionInfoType()
		{
			if (!EvreBex.Extern.Native.Available())
			{	
				// Without native support the caller gets connected false, both numbers 0 and both
				// strings null.
				return new ConnectionDetails();
			}
			ConnectionDetails cd = new ConnectionDetails();
			IntPtr pcd = Extern.ConnectionInfoExtern.nativeConnectionInfoType();
			ConnectionDetailsRaw cdr = (ConnectionDetailsRaw)Marshal.PtrToStructure(pcd, typeof(ConnectionDetailsRaw));
			// ToBoolean maps any nonzero int to true; for example, 2 gives true and 0 gives false.
			cd.connected = System.Convert.ToBoolean(cdr.connected);
			cd.type = cdr.type;
			cd.typeString = Marshal.PtrToStringAnsi(cdr.typeString);
			cd.subtype = cdr.subtype;
			cd.subtypeString = Marshal.PtrToStringAnsi(cdr.subtypeString);
			Debug.Log("ConnectionInfoType connected = " + cd.connected + " type = " + cd.type + " typeString = " + cd.typeString + " subtype = " + cd.subtype + " subtypeString = " + cd.subtypeString);
			return cd;
		}
	}
}
