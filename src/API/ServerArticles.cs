using UnityEngine;
using EvreBex.Extern;
using EvreBex.Tools;
using EvreBex.Forwarding;

namespace EvreBex.API
{
    /// <summary>
    /// Предлагаемые вам статьи
    /// </summary>
    public static class ServerArticles {
        /// <summary>
        /// Same shape for the public handler and the native callback.
        /// </summary>
        public delegate void ServerArticlesInitCallBack(int channel, int newQty);
        /// <summary>
        /// Выравнивание кнопки для показа статей при таргетинге
        /// </summary>
        public enum Anchor {
            /// <summary>
            /// Bit flags that can be combined. For example, LEFT | TOP = 4 | 16 = 20 is passed to
            /// native as one int.
            /// </summary>
            NONE    = 0,    ///< Без выравнивания
            CENTER  = 1 << 0,   ///< По центру
            VCENTER = 1 << 1,   ///< Вертикальное выравнивание по центру
            LEFT    = 1 << 2,   ///< Выровнять по левому краю
            RIGHT   = 1 << 3,   ///< Выровнять по правому краю
            TOP     = 1 << 4,   ///< Выровнять по верхнему краю
            BOTTOM  = 1 << 5,   ///< Выровнять по нижнему краю
        }

        /// <summary>
        /// Single handler, replaced on every Init that gets past its guard.
        /// </summary>
        private static ServerArticlesInitCallBack init_cb_ = null;

        /// <summary>
        /// Needed so native code can call this static method under AOT builds.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(ServerArticlesInitCallBack))]
        static void InitCallBack(int chanel, int newQty)
        {
            Debug.Log("Serverr ticles Callback");
            if (init_cb_ != null) init_cb_(chanel, newQty);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="chanel">Канал</param>
        /// <param name="init_callback">Калбек на инициализацию</param>
        public static void Init(int chanel = 0, ServerArticlesInitCallBack init_callback = null)
        {
            // In the editor or before Core init, the handler is not stored either.
            if (Application.isEditor || !Core.Initialized())
                return;
			// Stored before the native init so a callback fired during init is forwarded.
			init_cb_ = init_callback;

			Forwarding.Articles.ServerArticlesInit(chanel, InitCallBack);
        }

        /// <summary>
        /// Показать кнопку
        /// </summary>
        /// <param name="x">Позиция по x</param>
        /// <param name="y">Позиция по y</param>
        /// <param name="anchor">Выравнивание</param>
        public static void ShowButton(int x, int y, Anchor anchor) {
            if (!Core.Initialized()) return;
            // This and the calls below always use channel 0, whatever channel was given to Init.
            Forwarding.Articles.ServerArticlesShowButton(0, x, y, (int)anchor);
        }

        /// <summary>
        /// Скрыть кнопку
        /// </summary>
        public static void HideButton() {
            if (Application.isEditor || !Core.Initialized()) return;
            Forwarding.Articles.ServerArticlesHideButton(0);
        }

        /// <summary>
        /// Возвращает количество статей
        /// </summary>
        /// <param name="total">True - общее количество. False - количество новых статей</param>
        /// <returns></returns>
        public static int GetQuantity(bool total) {
            // Unlike Init and the button calls, this and the calls below do not check
            // Core.Initialized.
            return Forwarding.Articles.ServerArticlesGetQuantity(0, total);
        }

        /// <summary>
        /// Показать статьи
        /// </summary>
        public static void Show() {
            Forwarding.Articles.ServerArticleShow(0);
        }

        /// <summary>
        /// Скрыть статьи
        /// </summary>
        public static void Hide() {
            Forwarding.Articles.ServerArticleHide(0);
        }

        /// <summary>
        /// Отображены ли статьи
        /// </summary>
        /// <returns></returns>
        public static bool IsShown() {
            return Forwarding.Articles.IsArticlesShown(0);
        }

        /// <summary>
        /// Проверка поддержки статей
        /// </summary>
        public static bool IsSupported()
        {
            return Forwarding.Articles.ServerArticlesIsSupported(0);
        }
    }
}
