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
	/// Class for interactions with profile
	/// </summary>
	public static class Profile
	{
		private const string LOGGER_PREFIX = "[TalriNix.SDK.ProfileManager] ";

		internal static void ProfileRegisterFriendListCallBack(SocialNetwork.FriendListCallback callback)
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeRegisterFriendListCallBack(callback);
		}

		#region [System]

		/// <summary>
		/// Set internal delegate for a load callback at the SDK static library.
		/// </summary>
		internal static void SetInternalLoadCB()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileRegisterLoadCallback(LoadCallback);
		}
		/// <summary>
		/// Set internal delegate for a save callback at the SDK static library.
		/// </summary>
		internal static void SetInternalSaveCB()
		{
			Debug.Log ("ProfileRegisterSaveCallback");
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileRegisterSaveCallback(SaveCallback);
		}
		

		internal delegate void LoadInternalDelegate(IntPtr ptr, int size);
		
		/// <summary>
		/// Marked so Mono AOT can emit a native entry point for this static method; native code
		/// calls it with a raw buffer and its length.
		/// </summary>
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.LoadInternalDelegate))]
		internal static void LoadCallback(IntPtr ptr, int size)
		{
			// The bytes are copied into a managed array before the user callback runs, so the
			// callback may keep the array after the native buffer is gone.
			byte[] data = Convert.PtrToByteArray(ptr, size);
			Debug.Log ("[UNITY] load callback");
			if(on_load != null)
				on_load(data);
		}

		/// <summary>
		/// Sequential layout keeps the pointer field first and the length second, matching the
		/// order the native reader expects.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct SaveData
		{
			public IntPtr array;
			public int size;
		}
		internal delegate IntPtr SaveInternalDelegate();
		
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.SaveInternalDelegate))]
		internal static IntPtr SaveCallback()
		{
			Debug.Log ("[UNITY] save callback");
			// With no save callback registered the native library receives a null pointer instead
			// of a SaveData block.
			if (on_save == null)
				return IntPtr.Zero;
			// The returned array must not be null, since its Length is read below.
			byte[] data = on_save();

			SaveData sdata = new SaveData();
			sdata.array = Convert.ByteArrayToPtr(data);
			sdata.size = data.Length;

			// The native side receives a pointer to an unmanaged SaveData block, not the managed
			// struct, so it must outlive this call; nothing here frees it or the buffer from
			// ByteArrayToPtr.
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(sdata));
			Marshal.StructureToPtr(sdata, p, false);
			return p;
		}

		internal static void SetInternalLoadFromServerCB()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfieRegisterLoadFromServerCallback(LoadFromServerCallback);
		}
		internal static void SetInternalSaveToServerCB()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeRegisterSaveToServerCB(SaveToServerCallback);
		}

		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.LoadInternalDelegate))]
		internal static void LoadFromServerCallback(IntPtr ptr, int size)
		{
			byte[] data = Convert.PtrToByteArray(ptr, size);
			Debug.Log ("[UNITY] load callback");
			if(on_server_load != null)
				on_server_load(data);
		}
		
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.SaveInternalDelegate))]
		internal static IntPtr SaveToServerCallback()
		{
			Debug.Log ("[UNITY] save callback");
			// Same contract as SaveCallback: no registered server save callback yields a null
			// pointer to the native side.
			if (on_server_save == null)
				return IntPtr.Zero;
			byte[] data = on_server_save();
			SaveData sdata = new SaveData();
			sdata.array = Convert.ByteArrayToPtr(data);
			sdata.size = data.Length;

			// As with the local save, this block and its data buffer are handed to native code and
			// are not freed in managed code.
			IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(sdata));
			Marshal.StructureToPtr(sdata, p, false);
			return p;
		}

		internal static void SetInternalServerSaveExistsCB()
		{
			// Unlike the other registrations this call is not guarded by Native.Available, so it
			// reaches the extern even when the native library is not available.
			EvreBex.Extern.Profile.nativeSetServerSaveExistsCB(InternalSaveExistsCB);
		}
		
		public delegate void BoolParamDelegate (bool flag);
		
		/// <summary>
		/// The native library reports whether a server save exists through this method; the result
		/// is forwarded only if SetServerSaveExistCB was called.
		/// </summary>
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.BoolParamDelegate))]
		internal static void InternalSaveExistsCB (bool result)
		{
			if(serversave_exist!=null)
				serversave_exist(result);
		}

		internal static void SetServerSaveDataExchangeCBs()
		{
			EvreBex.Extern.Profile.nativeSetSaveToServerResult(internalSaveToServerResultCB);
			EvreBex.Extern.Profile.nativeSetLoadFromServerResult(internalLoadFromServerResultCB);
		}
		
		public delegate void ResultDelegate(int result);
		
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.ResultDelegate))]
		internal static void internalSaveToServerResultCB(int result)
		{
			if(serversave_result!=null)
				serversave_result (result);
		}
		
		[MonoPInvokeCallback(typeof(EvreBex.API.Profile.ResultDelegate))]
		internal static void internalLoadFromServerResultCB(int result)
		{
			if(serverload_result!=null)
				serverload_result (result);
		}
		
		/// <summary>
		/// Returns -1 when the native library is not available.
		/// </summary>
		public static int GetScore(int table_id)
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileGetScore(table_id);
			return -1;
		}

		#endregion Getters

		#region Setters


		/// <summary>
		/// Set external callback for profile load
		/// </summary>
		/// <param name="cb"></param>
		public static void SetLoadCallback(LoadDelegate cb)
		{
			on_load = cb;
		}
		
		/// <summary>
		/// Set external callback for profile save
		/// </summary>
		/// <param name="cb"></param>
		public static void SetSaveCallback(SaveDelegate cb)
		{
			on_save = cb;   
		}
		
		/// <summary>
		/// Use Save to make Save command
		/// </summary>
		public static void Save()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileSave();
		}
		
		public static void Reload()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileReload();
		}
		#endregion

		#region Server saves

		/// <summary>
		/// Set external callback for profile load
		/// </summary>
		/// <param name="cb"></param>
		public static void SetServerLoadCallback(LoadDelegate cb)
		{
			on_server_load = cb;
		}
		
		/// <summary>
		/// Set external callback for profile save
		/// </summary>
		/// <param name="cb"></param>
		public static void SetServerSaveCallback(SaveDelegate cb)
		{
			on_server_save = cb;
		}
		
		/// <summary>
		/// Use SaveToServer to make server Save command
		/// </summary>
		public static void SaveToServer()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileSaveToServer();
		}
		
		public static void LoadFromServer()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileLoadFromServer();
		}
		
		public static void DeleteServerSave()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileDeleteServerSave();
		}
		public static void IsServerSaveExists()
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeProfileIsServerSaveExists();
		}
		
		public static void SetServerSaveExistCB(BoolParamDelegate cb)
		{
			serversave_exist = cb;
		}
		
		/// <summary>
		/// Set external callback for the result of SaveToServer: 0 on success
		/// </summary>
		/// <param name="cb"></param>
		public static void SetServerSaveResultCB(ResultDelegate cb)
		{
			serversave_result = cb;
		}
		
		/// <summary>
		/// Set external callback for the result of LoadFromServer: 0 on success
		/// </summary>
		/// <param name="cb"></param>
		public static void SetServerLoadResultCB(ResultDelegate cb)
		{
			serverload_result = cb;
		}
		
		#endregion

		/// <summary>
		/// Create a profile with default name
		/// </summary>
		/// <returns></returns>
		public static int Create()
		{
			return Create(null);
		}
		
		/// <summary>
		/// Create a profile with spesified name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static int Create(string name)
		{
			// Return codes: -2 means no native library, -3 means Core is not initialized; other
			// values come from the native call.
			if (!Native.Available())
			{
				return -2;
			}
			
			if (!Core.Initialized())
			{
				Debug.LogError(LOGGER_PREFIX + "createProfile : is need to init Core RENSAFEN before.");
				return -3;
			}
			
			// A null or empty name is replaced so the native call always gets a non-empty string.
			if (string.IsNullOrEmpty(name))
			{
				name = "defaultUnityName";
			}
			
			IntPtr p = Convert.StringToPtr(name);
			int result = EvreBex.Extern.Profile.nativeProfileNewProfile(p);
			// The unmanaged copy of the name is released right after the native call returns, so
			// native code must not keep the pointer.
			Marshal.FreeHGlobal(p);
			
			return result;
		}
		
		/// <summary>
		/// Get info about active account of social network
		/// </summary>
		/// <param name="network_number"></param>
		public static void GetActiveProfileInfo(SocialNetwork.SocialNetworkProfiler network_number)
		{
			if (Native.Available())
				EvreBex.Extern.Profile.nativeActiveProfileGetInfo((int) network_number);
		}
		
		/// <summary>
		/// Check spesified name for exists in local profile saves
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static bool ProfileNameExists(string name)
		{
			if (!Native.Available())
			{
				return false;
			}
			
			if (!Core.Initialized())
			{
				Debug.LogWarning(LOGGER_PREFIX + "profileNameExists : is need to init Core RENSAFEN before.");
				return false;
			}
			
			IntPtr p = Convert.StringToPtr(name);
			bool result = EvreBex.Extern.Profile.nativeProfileNameExists(p);
			Marshal.FreeHGlobal(p);
			
			return result;
		}
		
		/// <summary>
		/// Activates profile
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static bool Activate(int index)
		{
			if (!Native.Available())
				return false;
			return EvreBex.Extern.Profile.nativeProfileActivateProfile(index);
		}
		
		/// <summary>
		/// Get index of profile by name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static int GetProfileIndexByName(string name)
		{
			// Returns -2 when the native library is not available, matching Create.
			if (!Native.Available())
				return -2;
			
			IntPtr p = Convert.StringToPtr(name);
			int result = EvreBex.Extern.Profile.nativeProfileGetIndexByName(p);
			Marshal.FreeHGlobal(p);
			
			return result;
		}
		
		/// <summary>
		/// Check where more Game section should be supported
		/// </summary>
		/// <returns></returns>
		public static bool IsMoreGamesSupported()
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileIsMoreGamesSupported();
			return false;
		}
		
		/// <summary>
		/// Get profile name by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static string ProfileGetNameByIndex(int index)
		{
			// Returns an empty string rather than null when the native library is not available.
			if (!Native.Available())
				return "";
			
			return Convert.PtrToString(EvreBex.Extern.Profile.nativeProfileGetNameByIndex(index));
		}
		
		/// <summary>
		/// Renames the active profile.
		/// </summary>
		/// <param name="new_name"></param>
		/// <returns></returns>
		public static bool ProfileRenameActiveProfile(string new_name)
		{
			if (!Native.Available())
				return false;
			IntPtr p = Convert.StringToPtr(new_name);
			bool result = EvreBex.Extern.Profile.nativeProfileRenameActiveProfile(p);
			Marshal.FreeHGlobal(p);
			
			return result;
		}
		
		/// <summary>
		/// Activates the prev profile.
		/// </summary>
		/// <returns></returns>
		public static int ActivatePrev()
		{
			// These profile queries return -1 when the native library is not available.
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileActivatePrev();
			return -1;
		}
		
		/// <summary>
		/// Activates the next profile.
		/// </summary>
		/// <returns></returns>
		public static int ActivateNext()
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileActivateNext();
			return -1;
		}
		
		/// <summary>
		/// Gets the quantity.
		/// </summary>
		/// <returns></returns>
		public static int GetQuantity()
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileGetProfileQty();
			return -1;
		}
		
		/// <summary>
		/// Gets the active profile index.
		/// </summary>
		/// <returns></returns>
		public static int GetActiveProfileIndex()
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileGetActiveProfileIndex();
			return -1;
		}
		
		/// <summary>
		/// Delete profile by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static int Delete(int index)
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileDeleteProfile(index);
			return -1;
		}
		
		/// <summary>
		/// Delete current active profile
		/// </summary>
		/// <returns></returns>
		public static int Delete()
		{
			if (Native.Available())
				return EvreBex.Extern.Profile.nativeProfileDeleteActiveProfile();
			return -1;
		}

		#region [Private]

		//callbacks
		private static LoadDelegate on_load = null;
		private static SaveDelegate on_save = null;	
		private static LoadDelegate on_server_load = null;
		private static SaveDelegate on_server_save = null;		
		private static ResultDelegate serverload_result=null;
		private static ResultDelegate serversave_result=null;
		private static BoolParamDelegate serversave_exist=null;

		/// <summary>
		/// Load delegate for RENSAFEN internal load command.
		/// </summary>
		/// <param name="data"> data to load</param>
		public delegate void LoadDelegate(byte[] data);

		/// <summary>
		/// Save delegate for RENSAFEN internal save command 
		/// </summary>
		/// <returns></returns>
		public delegate byte[] SaveDelegate();

		#endregion
	}
}
