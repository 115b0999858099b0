/*
 * Wraps a native purchase API. PurchaseProduct sends a product id and optional string key/value
 * data to native code. RegisterPurchaseCallback stores a managed delegate and registers
 * InternalPurchaseDelegate with native code. When native code reports a state change,
 * InternalPurchaseDelegate rebuilds the key/value pairs from two backtick-separated strings and
 * passes them to the stored delegate. Each entry point does nothing or returns false when
 * Native.Available() is false, and RegisterPurchaseCallback must be called before purchasing for
 * state reports to reach a receiver.
 */
using System;
using EvreBex.Extern;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AOT;

namespace EvreBex.API
{
	public static class Purchases
	{
		#region [ExternalApi]


		internal delegate void PurchaseStateInternalDelegate(int product, int state, IntPtr keys, IntPtr Values, int count);

		public enum PurchaseStates { PURCHASE_STATE_PURCHASED = 0, PURCHASE_STATE_CANCELED, PURCHASE_STATE_PURCHASING, PURCHASE_STATE_REFUNDED, PURCHASE_STATE_WAITING };

		public static void RestoreTransactions(bool show_window)
		{
			if (Native.Available())
				PurchaseExtern.nativeRestoreTransactions(show_window);
		}

		/// <summary>
		/// Register the purchase callback.
		/// </summary>
		/// <param name="cb">Delegate of PurchaseStateInternalDelegate.</param>
		internal static void ProfileRegisterPurchaseCallback(PurchaseStateInternalDelegate cb)
		{
			if (Native.Available())
				PurchaseExtern.nativeProfileRegisterPurchaseStateChangedCallback(cb);
		}


		/// <summary>
		/// Each key and value is copied into unmanaged memory as an ANSI string. Native code gets
		/// two pinned pointer arrays plus the count. Everything is freed once the native call
		/// returns, so native code must copy whatever it keeps. With null data, null pointers and a
		/// count of 0 are sent instead.
		/// </summary>
		internal static bool ProfilePurchaseProduct(int product, Dictionary<string, string> AdditionalData = null)
		{
			Debug.Log("profilePurchaseProduct");
			if (Native.Available())
			{
				if (AdditionalData != null)
				{
					IntPtr[] UnmanagedKeys = new IntPtr[AdditionalData.Count];
					GCHandle keysPtr;
					IntPtr[] UnmanagedValues = new IntPtr[AdditionalData.Count];
					GCHandle valuesPtr;
					int i = 0;
					foreach (KeyValuePair<string, string> kvp in AdditionalData)
					{
						UnmanagedKeys[i] = Marshal.StringToHGlobalAnsi(kvp.Key);
						UnmanagedValues[i] = Marshal.StringToHGlobalAnsi(kvp.Value);
						i++;
					}
					// Pinning stops the IntPtr arrays from moving while native code reads them
					// through AddrOfPinnedObject.
					keysPtr = GCHandle.Alloc(UnmanagedKeys, GCHandleType.Pinned);
					valuesPtr = GCHandle.Alloc(UnmanagedValues, GCHandleType.Pinned);

					bool res = PurchaseExtern.nativeProfilePurchaseProduct(product, keysPtr.AddrOfPinnedObject(), valuesPtr.AddrOfPinnedObject(), AdditionalData.Count);

					keysPtr.Free();
					valuesPtr.Free();
					for (i = 0; i < UnmanagedKeys.Length; i++)
						Marshal.FreeHGlobal(UnmanagedKeys[i]);
					for (i = 0; i < UnmanagedValues.Length; i++)
						Marshal.FreeHGlobal(UnmanagedValues[i]);
					return res;
				}
				else
					return PurchaseExtern.nativeProfilePurchaseProduct(product, IntPtr.Zero, IntPtr.Zero, 0);
			}
			else return false;
		}

		public delegate void PurchaseDelegate(int product, PurchaseStates state, Dictionary<string, string> dict);
		/// <summary>
		/// Target of InternalPurchaseDelegate. It stays null until RegisterPurchaseCallback runs,
		/// and until then state reports are logged and dropped.
		/// </summary>
		private static PurchaseDelegate ExternalPurchaseCallBack = null;

		public static void InitSynapsy()//Для синапсиса
		{
			if (Native.Available())
				PurchaseExtern.nativeInitSynapsy();
		}

		/// <summary>
		/// The attribute lets native code call this static method when the build is AOT-compiled.
		/// </summary>
		[MonoPInvokeCallback(typeof(PurchaseStateInternalDelegate))]
		private static void InternalPurchaseDelegate(int product, int state, IntPtr keys, IntPtr values, int count)
		{
			Debug.Log("InternalPurchaseDelegate was challed!");
			if (ExternalPurchaseCallBack == null)
			{
				Debug.LogError("PurchaseStateDelegate in null!!! Is need to registerPurchaseCallback before!");
				return;
			}
			// With count 0 the delegate gets null rather than an empty dictionary.
			if (count == 0)
			{
				ExternalPurchaseCallBack(product, (PurchaseStates)state, null);
				return;
			}
			// Keys and values arrive as single strings split on '`', and the loop starts at index
			// 1, skipping the first piece. For example, "`a`b" splits into "", "a", "b", giving
			// keys a and b. A repeated key makes Dictionary.Add throw.
			string[] retkeys = Marshal.PtrToStringAnsi(keys).Split(new Char[] { '`' });
			string[] retval = Marshal.PtrToStringAnsi(values).Split(new Char[] { '`' });
			
			Dictionary<string, string> dict = new Dictionary<string, string>();
			for (int i = 1; i < retkeys.Length; i++)
				dict.Add(retkeys[i], retval[i]);

			ExternalPurchaseCallBack(product, (PurchaseStates)state, dict);
		}

		/// <summary>
		/// Register_the_purchase_callback.
		/// </summary>
		/// <param name="cb">Cb.</param>
		public static void RegisterPurchaseCallback(PurchaseDelegate cb)
		{
			Debug.Log("registerPurchaseCallback");
			// The delegate is stored even when native code is unavailable; only the native
			// registration is skipped.
			ExternalPurchaseCallBack = cb;
			if (Native.Available())
				ProfileRegisterPurchaseCallback(InternalPurchaseDelegate);
		}

		/// <summary>
		/// Purchases the product.
		/// </summary>
		/// <returns><c>true</c>, if product was purchased, <c>false</c> otherwise.</returns>
		/// <param name="product">Product.</param>
		/// <param name="dict">Dictionary of additional data</param>
		public static bool PurchaseProduct(int product, Dictionary<string, string> dict = null)
		{
			if (Native.Available())
				return ProfilePurchaseProduct(product, dict);
			return false;
		}

		#endregion
	}
}
