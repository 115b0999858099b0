/*
 * Two static controllers drive the native ad banners, one for the fullscreen type and one for the
 * small type, and each keeps its own inited flag. Initialize needs the native library and an
 * initialized Core. It must succeed once before Play and Stop reach native code; otherwise those
 * calls only log. A second Initialize is refused and logged.
 */
using UnityEngine;
namespace EvreBex.Banners
{
	public class TalriNixFull
	{
		/// <summary>
		/// Set only after the native init call; nothing here resets it, so each controller
		/// initializes at most once per process.
		/// </summary>
		static private bool inited = false;
		public static void Initialize(EvreBex.Extern.TalrinixAD.MoveType moveType)
		{
			Debug.Log("TalrinixFull Init");
			if (!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || inited) {
				Debug.Log("TalrinixFull Can't Init. Native Available = " + EvreBex.Extern.Native.Available() + " Core Initialized = " + EvreBex.API.Core.Initialized() + " inited = " + inited);
				return;
			}
			// The fullscreen banner is always centered with zero offsets; only the move type comes
			// from the caller.
			EvreBex.Extern.TalrinixAD.nativeServerADInit ((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_FULLSCREEN, (int)moveType, (int)EvreBex.Extern.TalrinixAD.Align.CENTER, 0, 0);
			inited = true;
		}
		static public bool Initialized()
		{
			return inited;
		}
		public static void Play()
		{
			// All three conditions are rechecked on every call, so Play after a failed Initialize
			// only logs.
			if (!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || !inited) {
				Debug.Log("Can't play TalrinixFull!");
			}
			else EvreBex.Extern.TalrinixAD.nativeServerADPlay((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_FULLSCREEN);
		}
		public static void Stop()
		{
			if(!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || !inited) {
				Debug.Log("Can't stop TalrinixFull!");
			}
			else EvreBex.Extern.TalrinixAD.nativeServerADStop((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_FULLSCREEN);
		}
	}
	public class TalriNixSmall
	{
		static private bool inited = false;
		/// <summary>
		/// Unlike the fullscreen controller, the caller chooses the alignment and the x and y
		/// offsets, which are passed through unchanged.
		/// </summary>
		public static void Initialize(EvreBex.Extern.TalrinixAD.MoveType moveType, EvreBex.Extern.TalrinixAD.Align alg, int offsetX, int offsetY)
		{
			Debug.Log("TalriNixSmall Init");
			if (!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || inited) {
				Debug.Log("TalriNixSmall Can't Init. Native Available = " + EvreBex.Extern.Native.Available() + " Core Initialized = " + EvreBex.API.Core.Initialized() + " inited = " + inited);
				return;
			}
			EvreBex.Extern.TalrinixAD.nativeServerADInit ((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_SIMPLE, (int)moveType, (int)alg, offsetX, offsetY);
			inited = true;
		}
		static public bool Initialized()
		{
			return inited;
		}
		public static void Play()
		{
			if (!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || !inited) {
				Debug.Log("Can't play TalrinixSmall! Native Available = " + EvreBex.Extern.Native.Available() + " Core Initialized = " + EvreBex.API.Core.Initialized() + " inited = " + inited);
			}
			else EvreBex.Extern.TalrinixAD.nativeServerADPlay((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_SIMPLE);
		}
		public static void Stop()
		{
			if(!(EvreBex.Extern.Native.Available() && EvreBex.API.Core.Initialized()) || !inited) {
				Debug.Log("Can't stop TalrinixSmall! Native Available = " + EvreBex.Extern.Native.Available() + " Core Initialized = " + EvreBex.API.Core.Initialized() + " inited = " + inited);
			}
			else EvreBex.Extern.TalrinixAD.nativeServerADStop((int)EvreBex.Extern.TalrinixAD.BannerType.BANNER_TYPE_SIMPLE);
		}
	}
}
