/*
 * Guards native GUI calls: each method first checks that the native library is available, and
 * otherwise returns false or does nothing. ShowPopUp copies the message into unmanaged memory for
 * the native call.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace EvreBex.API
{
    static public class GUI
    {
		internal static bool IsGuiFullscreen()
		{
			if (!EvreBex.Extern.Native.Available())
			{
				return false;
			}
			return EvreBex.Extern.GUIExtern.nativeIsGUIFullscreen();
		}

		public static bool ShowRateMe()
		{
			if (!EvreBex.Extern.Native.Available())
			{
				return false;
			}
			return EvreBex.Extern.GUIExtern.nativeShowRateMe();
		}

		public static void SetActionParams(bool error, bool progressBar)
		{
			if (!EvreBex.Extern.Native.Available())
			{
				return;
			}
			EvreBex.Extern.ActionParamsExtern.nativeActionParams (error, progressBar);
		}

		public static void ShowPopUp(string message)
		{
			if (!EvreBex.Extern.Native.Available())
			{
				return;
			}
			var pMessage = EvreBex.Tools.Convert.StringToPtr (message);

			EvreBex.Extern.GUIExtern.nativeShowPopUp (pMessage);
			// The unmanaged message buffer is freed as soon as the native call returns, so the
			// pointer is no longer valid after this line.
			Marshal.FreeHGlobal(pMessage);
		}

		public static bool IsInputBlocked()
		{
			if (!EvreBex.Extern.Native.Available())
				return false;
			
			return EvreBex.Extern.CoreExtern.IsInputBlocked();
		}
	}
}
