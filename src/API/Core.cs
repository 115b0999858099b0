using UnityEngine;
using EvreBex.Components;
using EvreBex.Tools;
using EvreBex.Extern;
using EvreBex.Forwarding;
using System;
using System.Collections.Generic;

namespace EvreBex.API
{
    /// <summary>
	/// Core класс. Точка входа в TalriNix SDK
	/// </summary>
    public static class Core
    {
        /// <summary>
        /// Делегат, который будет вызван после инициализации
        /// </summary>
        /// <param name="initResult"> Результат инициализации </param>
        public delegate void CoreInitDelegate(bool initResult);
        /// <summary>
        /// Single slot. Each RegisterInitCallback call replaces the previous handler.
        /// </summary>
        internal static CoreInitDelegate InitCB = null;

        /// <summary>
        /// Флаг, указывающий, надо ли вызывать нативный update и ввод
        /// С помощью него нативного интерфейса можно может отключать, как только ему понадобится поток ввода, 
        /// то можно вызвать полный update\input: включить флаг, в него запишет ввод пользователя, потом отправить в dll, а потом отключить
        /// </summary>
        public static bool SDKUpdate = true;

        /// <summary>
        /// Лочит тачи и вообще ввод от юзера когда SDK обрабатывает буфер ввода
        /// </summary>
        /// <returns>Результат блокировки</returns>
        public static bool TouchLocked()
        {
           // This runs the full per-frame update and touch forwarding. Calling it twice in one
           // frame advances the SDK twice with the same deltaTime.
           return UpdateInput();
        }

        /// <summary>
        /// The order must match the native return codes, because ints are cast straight to this
        /// enum: OK = 0, EVENT_HANDLED = 1, EXIT = 2.
        /// </summary>
        private enum HcResult
        {
            HC_RESULT_OK,
            HC_RESULT_EVENT_HANDLED,
            HC_RESULT_EXIT,
        }
        private static bool    initialized = false;
        private static bool    locked = false;
        /// <summary>
        /// Finger ids whose press the SDK consumed. Their moves stay blocked from the game until
        /// release. Allocated only on the native init path.
        /// </summary>
        private static List<int> Touches;
        public  static bool    SDKDraw = true;
        /// <summary>
        /// Converts seconds to milliseconds. For example, 0.0167 s * 1000 = 16.7, floored to 16.
        /// </summary>
        private const int MILLISECONDS_PER_SECOND = 1000;

        /// <summary>
        /// Проверка инициализации
        /// </summary>
        /// <returns>True - SDK инициализирован. False - не инициализирован</returns>
        public static bool Initialized()
        {
            return initialized;
        }

        /// <summary>
        /// Отключает native SDK, в этом случае он запускается в фэйковом режиме
        /// </summary>
        /// <param name="flag">True - выключает SDK. False - запускает native SDK</param>
        public static void DisableNative(bool flag)
        {
            EvreBex.Forwarding.Core.DisableNative = flag;
        }

        /// <summary>
        /// Регистрация колбека на инициализацию
        /// </summary>
        /// <param name="Callback">калбэк, который будет вызван после инициализации</param>
        public static void RegisterInitCallback(CoreInitDelegate Callback)
        {
            InitCB = Callback;
        }

        /// <summary>
        /// Терминация
        /// </summary>
        public static void Terminate()
        {
            // Does nothing in the editor. A non-zero native result throws; a successful deinit
            // leaves the SDK uninitialized.
            if (Application.isEditor) return;
            var result = Forwarding.Core.Deinit();
            if (result != (int)HcResult.HC_RESULT_OK)
                throw new System.Exception("[Core::deinit] failed with " + result);
            initialized = false;
        }

        /// <summary>
        /// Инициализация HCSDK
        /// </summary>
        /// <param name="locales">Локали в виде строки с разделителем ;</param>
        /// <param name="separate_files">True - локали в разных файлах. False - все локали в одном файле</param>
        /// <param name="achievements_count">Количество достижений</param>
        /// <param name="rms_protocol">RMS протокол</param>
        /// <param name="x_key">Мульти-SDK key</param>
        /// <param name="CreateDefProfile">Создать профиль по умолчанию после инициализации</param>
        /// <param name="noGUI">Старт без UI</param>
        public static void Initialize(string locales, bool separate_files, int achievements_count, int rms_protocol,
                                      int x_key, bool CreateDefProfile = true, bool noGUI = false)
        {
            Debug.Log("[TalriNix.SDK.Core.Initialize] Start.");
            // A repeated call returns before reaching the init callback.
            if (initialized)
            {
                Debug.Log("Core.Initialize: core already initialized");
                return;
            }
            
            // In the editor or without native, only Properties are set up. The SDK stays
            // uninitialized, so Update and UpdateInput return early.
            if (!Native.Available() || Application.isEditor)
            {
                Properties.Init(x_key, "kdsch");
                Debug.LogWarning("HCSDK was not inited, isEditor = " + Application.isEditor + " initialized = " + initialized);
            }
            else
            {
                // Must exist before initialized becomes true, since UpdateInput uses it without a
                // null check.
                Touches = new List<int>();

                Debug.Log("[EvreBex.API.Core.Initialize] Register callbacks.");
                // Callbacks are registered before the native Init call, so any callback raised
                // during Init already has a handler.
                registerCallbacks();

                Debug.Log("[EvreBex.API.Core.Initialize] Allocate locales string");
                IntPtr locales_ptr = Tools.Convert.StringToPtr(locales);

                // A Metal device forces noGUI, overriding the caller's argument.
                if (SystemInfo.graphicsDeviceVersion.Contains("Metal"))
                {
                    Debug.Log("[EvreBex.API.Core.Initialize] Warning! Is metal graphics is not supported! noGUI init.");
                    noGUI = true;
                }

                Debug.Log("[EvreBex.API.Core.Initialize] Native core init start");
                var result = Forwarding.Core.Init(Screen.width, Screen.height, locales_ptr, separate_files,
                                                         achievements_count, rms_protocol, x_key, noGUI);
                // CoreCmp is created before the flag is set, and the default profile only after. A
                // non-zero result throws before the init callback is reached.
                if (result == (int)HcResult.HC_RESULT_OK)
                {
                    initializeCoreCmp();
                    initialized = true;
                    Debug.Log("[TalriNix.SDK.Core.Initialize] Initialize fin, initialized == " + initialized);
                    if (CreateDefProfile)
                        Profile.Create();
                }
                else
                    throw new System.Exception("[Core::init] failed with " + result);
            }

            // Reports the final state: true only after a successful native init.
            if (InitCB != null)
                InitCB(initialized);
        }

        /// <summary>
        /// Обновление
        /// </summary>
        internal static void Update()
        {
            // Skipped in the editor, before init, or while SDKUpdate is false.
            if (Application.isEditor || !initialized || !SDKUpdate)
                return;

            // EXIT is only logged. Initialized stays true, so later frames keep calling native
            // Update.
            var update_result = Forwarding.Core.Update(Mathf.FloorToInt(Time.deltaTime * MILLISECONDS_PER_SECOND));
            if (update_result == (int)HcResult.HC_RESULT_EXIT)
                Debug.Log("[TalriNix.SDK.Core.Update] SDK has been closed.");
            else if (update_result != (int)HcResult.HC_RESULT_OK)
                throw new System.Exception("[TalriNix.SDK.Core.Update] Update failed with " + update_result);
        }

        /// <summary>
        /// Отрисовка
        /// </summary>
        internal static void Draw()
        {
            // Unlike Update, a call before init outside the editor throws instead of returning.
            if (Application.isEditor)
                return;

            if (!initialized)
                throw new System.Exception("[TalriNix.SDK.Core.Draw] SDK was not inited!");

            var result = Forwarding.Core.Draw();
            if (result != (int)HcResult.HC_RESULT_OK)
                throw new System.Exception("[TalriNix.SDK.Core.Draw] Draw failed with " + result);
        }

        /// <summary>
        /// Апдейт ввод от пользователя
        /// </summary>
        /// <returns>True - если была обработка ввода, что возможно заблокирует игровой ввод. False - в обратном случае</returns>
        internal static bool UpdateInput()
        {
            if (!initialized)
                return false;

            Update();

            // Unity puts the touch origin at the bottom, and native gets y flipped. With a height
            // of 1920, y 100 is sent as 1820.
            int touchCount = Input.touchCount;
            bool moved = false;
            for (int i = 0; i < touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        {
                            // The first handled touch returns at once, so later touches in this
                            // frame are not forwarded.
                            HcResult hcResult = (HcResult)Forwarding.Core.PointerPressed(touch.fingerId,
                                (int)touch.position.x, (int)(Screen.height - touch.position.y));
                            if (hcResult == HcResult.HC_RESULT_EVENT_HANDLED)
                            {
                                Debug.Log("TouchPhase.Began HC_RESULT_EVENT_HANDLED");
                                locked = true;
                                // The finger is tracked once even if the SDK reports the same
                                // press again.
                                if (!Touches.Contains(touch.fingerId))
                                {
                                    Touches.Add(touch.fingerId);
                                }
                                return true;
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        {
                            HcResult hcResult = (HcResult)Forwarding.Core.PointerReleased(touch.fingerId,
                                (int)touch.position.x, (int)(Screen.height - touch.position.y));
                            // Releasing the finger ends the move lock for it, handled or not.
                            if (Touches.Contains(touch.fingerId))
                            {
                                Touches.Remove(touch.fingerId);
                            }
                            if (hcResult == HcResult.HC_RESULT_EVENT_HANDLED)
                            {
                                Debug.Log("TouchPhase.Ended HC_RESULT_EVENT_HANDLED");
                                locked = true;
                                return true;
                            }
                        }
                        break;
                    // Moved and Stationary both land here. Touches after them in this frame are
                    // still forwarded.
                    default:
                        {
                            HcResult hcResult = (HcResult)Forwarding.Core.PointerMoved(touch.fingerId,
                                (int)touch.position.x, (int)(Screen.height - touch.position.y));
                            // While any tracked finger is down, every move counts as handled even
                            // when native did not handle it.
                            if (Touches.Count != 0 || hcResult == HcResult.HC_RESULT_EVENT_HANDLED)
                            {
                                Debug.Log("TouchPhase.Ended HC_RESULT_EVENT_HANDLED");
                                locked = true;
                            }
                            moved = true;
                        }
                        break;
                }
            }

            // Reached when no press or release was handled. A frame with moves keeps the lock
            // state (set above, or from the previous call); any other clears it.
            if (!moved)
                locked = false;
            return locked;
        }

        /// <summary>
        /// Инициализация CoreCmp
        /// </summary>
        private static void initializeCoreCmp()
        {
            // The name lookup keeps a repeated call from adding a second object. Any object named
            // CoreCmp counts, whatever its components.
            if (GameObject.Find("CoreCmp") == null)
            {
                GameObject coreCmpObject = new GameObject("CoreCmp");
                coreCmpObject.AddComponent<CoreCmp>();
            }
            else
                Debug.Log("CoreCmp is aldready exists");
        }

        /// <summary>
        /// Возвращает текущую версию приложения.
        /// Полезно для поддержки старого формата сейвов после обновления приложения
        /// </summary>
        /// <returns>Версия в формате строки</returns>
        public static string GetApplicationVersion()
        {
            return Forwarding.Core.GetAppVersion();
        }

        /// <summary>
        /// Регистрация калбэков
        /// </summary>
        private static void registerCallbacks()
        {
            if (Native.Available())
            {
                //Scores
                Scores.RegisterInternalGetScoresCallBack(new Scores.GetScoresInternalCallBack(Scores.InternalGetScoresCallBack));
                Scores.RegisterInternalSubmitScoreCallBack(new Scores.SubmitScoreCallBack(Scores.InternalSubmitScoreCallBack));
                SocialNetwork.RegisterSyncAchievementsCallBack(new SocialNetwork.SynchAchievementsInternalCallBack(SocialNetwork.SynchAchievementsCB));

                // Callbacks
                SocialNetwork.ProfileRegisterNetworkLoginCallBack(new SocialNetwork.NetworkResultCallback(SocialNetwork.SocialNetworkLoginCallback));
                SocialNetwork.ProfileRegisterNetworkLogoutCallBack(new SocialNetwork.NetworkResultCallback(SocialNetwork.SocialNetworkLogoutCallback));
                SocialNetwork.RegisterShowAchievementsCallback(new SocialNetwork.ShowAchievementsCallBack(SocialNetwork.internalShowAchievementsCallBack));

                Profile.SetInternalLoadCB();
                Profile.SetInternalSaveCB();
                Profile.SetInternalLoadFromServerCB();
                Profile.SetInternalSaveToServerCB();
                Profile.SetInternalServerSaveExistsCB();
                Profile.SetServerSaveDataExchangeCBs();
                Profile.ProfileRegisterFriendListCallBack(new SocialNetwork.FriendListCallback(SocialNetwork.SocialFriendListCallback));
                EvreBex.Forwarding.Products.ProfileRegisterProductsInfoLoadedCallback(new Products.ProductsInfoDelegateInternal(Products.ProductsInfoLoadedFunc));
                EvreBex.Extern.OffersExtern.nativeGetOffersCompletedRegisterCB(Offers.GetOffersCompletedCallback);
                Promo.SetBonusesCB(Promo.InternalBonusesCB);
            }
        }

        /// <summary>
        /// Показывает DEMO баннер
        /// </summary>
        public static void ShowDemoDialog()
        {
            Debug.Log("SHOW DEMO DIALOG");
            Forwarding.Core.ShowDemoDialog();
        }
    }
}
