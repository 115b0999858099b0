/*
 * Enums and P/Invoke declarations for the native ad banners. Enum values reach native code as
 * plain integers, so their numbers must match what the library expects. Banner visibility can be
 * queried separately for the small and fullscreen types.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
	public class TalrinixAD
	{
		public enum MoveType
		{
			FROM_TOP = 0,
			FROM_BOTTOM = 1,
			FROM_LEFT_TOP = 2,
			FROM_LEFT_BOTTOM = 3,
			FROM_RIGHT_TOP = 4,
			FROM_RIGHT_BOTTOM = 5
		};
	
		public enum Align
	    {
	        LEFT = 0,
	        RIGHT = 1,
	        CENTER = 2
	    };

	    internal enum BannerType
	    {
	        BANNER_TYPE_SIMPLE = 0,
	        BANNER_TYPE_FULLSCREEN = 1,
	        /// <summary>
	        /// This is a count, not a banner type; it equals the number of real types listed above
	        /// it.
	        /// </summary>
	        BANNER_TYPES_COUNT = 2
	    };
	    [DllImport("hcsdkunity", EntryPoint = "nativeServerADInit")]
		internal static extern void nativeServerADInit(Int32 BannerType, Int32 move_type, Int32 align, Int32 x, Int32 y);
        [DllImport("hcsdkunity", EntryPoint = "nativeServerADPlay")]
        internal static extern void nativeServerADPlay(Int32 BannerType);
        [DllImport("hcsdkunity", EntryPoint = "nativeServerADStop")]
        internal static extern void nativeServerADStop(Int32 BannerType);
        [DllImport("hcsdkunity", EntryPoint = "nativeGetServerAdSmallBanerVisible")]
        internal static extern bool nativeGetServerAdSmallBanerVisible();
        [DllImport("hcsdkunity", EntryPoint = "nativeGetServerAdFullScreenBanerVisible")]
        internal static extern bool nativeGetServerAdFullScreenBanerVisible();
	}
}
