using System;
using System.Runtime.InteropServices;
using AOT;
using System.Collections.Generic;
using EvreBex.Tools;
using UnityEngine;

namespace EvreBex.API
{
	static public class Promo
	{
		#region bonuses
		/// <summary>
		/// Native layout of one promotion entry; both fields are unmanaged pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct PromotionInfoRaw
		{
			internal IntPtr text;
			internal IntPtr image;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct PromotionInfo {
			public string text;
			public Graphics.Image32 image;
		}

		/// <summary>
		/// Method that will be called when a bonus list is received.
		/// </summary>
		/// <param name="bonuses"> 
		/// List of bonuses is built as a dictionary.
		/// </param>
		public delegate void BonusesDelegate(Dictionary<string, string> bonuses);

		/// <summary>
		/// Only one delegate is held. Setting a new one replaces the previous one.
		/// </summary>
		static private BonusesDelegate bonusesCB = null;

		/// <summary>
		/// Set delegate that will receive promotion bonuses once they arrive.
		/// </summary>
		/// <param name="bd"> Delegate to set </param>
		public static void SetBonusesCallback(BonusesDelegate bd)
		{
			Promo.bonusesCB = bd;
		}

		/// <summary>
		/// Native signature: two parallel arrays of count strings each.
		/// </summary>
		internal delegate void internalBonusesDelegate(IntPtr Keys, IntPtr values, int count);

		/// <summary>
		/// Needed so AOT platforms can marshal this static method as a native callback.
		/// </summary>
		[MonoPInvokeCallback(typeof(internalBonusesDelegate))]
		internal static void InternalBonusesCB(IntPtr keys, IntPtr values, int count)
		{
			Debug.Log("Managed InternalBonusesCB. count = " + count);
			// When no delegate is set, the incoming data is dropped without being converted.
			if (Promo.bonusesCB == null)
			{
				Debug.LogError("BonusesDelegate was not set!");
				return;
			}
				
			Dictionary<string, string> bonuses = new Dictionary<string, string>(); 
			// Both arrays are read with count entries and passed true, just as other native
			// results in this file are.
			String[] Keys = EvreBex.Tools.Convert.PtrToStringArray(keys, count, true);
			String[] Values = EvreBex.Tools.Convert.PtrToStringArray(values, count, true);

			// A repeated native key keeps its last value.
			for(var i = 0; i < count; i++)
				bonuses[Keys[i]] = Values[i];			
			
			Promo.bonusesCB(bonuses);			
		}

		/// <summary>
		/// Check if promotion bonuses are supported. 
		/// If not, <see cref="CheckBonuses"/> will do nothing.
		/// </summary>
		/// <returns>Bonuses support state.</returns>
		public static bool IsBonusesSupported()
		{
			if (!EvreBex.Extern.Native.Available())
				return false;
			return EvreBex.Extern.BonusesExtern.nativeIsBonusesSupported();
		}

		/// <summary>
		/// Send request for bonuses. 
		/// </summary>
		public static void CheckBonuses(int num) 
		{
			if (EvreBex.Extern.Native.Available())
				EvreBex.Extern.BonusesExtern.nativeCheckBonuses (num);
		}

		/// <summary>
		/// The delegate is passed directly to native code. It must stay referenced on the managed
		/// side for as long as native may call it.
		/// </summary>
		internal static void SetBonusesCB(internalBonusesDelegate del)
		{
			EvreBex.Extern.BonusesExtern.nativeSetBonusesCB (del);
		}

		#endregion bonuses

		#region promocodes

		/// <summary>
		/// Shows promocode form.
		/// </summary>
		public static void ShowPromocodeForm()
		{
			if (EvreBex.Extern.Native.Available())
				EvreBex.Extern.PromocodesExtern.NativeShowPromocodeForm ();
		}

		/// <summary>
		/// Check if promocode form is supported.
		/// If not, <see cref="ShowPromocodeForm"/> will do nothing.
		/// </summary>
		/// <returns>Promocodes support state.</returns>
		public static bool IsPromocodeSupported()
		{
			if (!EvreBex.Extern.Native.Available())
				return false;
			return EvreBex.Extern.PromocodesExtern.nativeIsPromocodeSupported ();
		}

		#endregion promocodes

	}

}//namespace EvreBex.API
