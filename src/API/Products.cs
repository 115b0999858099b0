using System;
using System.Runtime.InteropServices;
using EvreBex.Extern;
using EvreBex.Tools;
using UnityEngine;
using EvreBex.Forwarding;

namespace EvreBex.API
{
    /// <summary>
	/// Класс для работы с продуктами
	/// </summary>
    public static class Products
    {
        /// <summary>
        /// Класс описывающий свойства продукта
        /// </summary>
        public class Product
        {
            /// <summary>
            /// Идентификатор
            /// </summary>
            public int Id { get; set; }
            /// <summary>
            /// Название
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Описание
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// Цена в валюте
            /// </summary>
            public string Price { get; set; }
            /// <summary>
            /// Валюта
            /// </summary>
            public string Currency { get; set; }
            /// <summary>
            /// Полная цена с валютой
            /// </summary>
            public string FullPrice { get; set; }
        }

        /// <summary>
        /// Делегат, который вызывается при получении информации о продуктах
        /// </summary>
        /// <param name="products"></param>
        public delegate void ProductsInfoDelegate(Product[] products);
        /// <summary>
        /// Native side of the product callback: each pointer is a parallel array of count entries,
        /// and index i in every array describes the same product.
        /// </summary>
        internal delegate void ProductsInfoDelegateInternal(int count, IntPtr prodID, IntPtr price, IntPtr name,
                                                            IntPtr description, IntPtr priceAmount, IntPtr currency);

        /// <summary>
        /// Only one public callback is kept. Registering again replaces it, and registering null
        /// silences it.
        /// </summary>
        private static ProductsInfoDelegate product_info_cb_ =  null;
        /// <summary>
        /// Cache filled by the last non-empty load and replaced whole on each one. It stays null
        /// until the first such load arrives.
        /// </summary>
        private static Product[] productInfo = null;

        /// <summary>
        /// Регистрирует callback, который будет вызван после получения информации о продуктах (RequestProductsInfo())
        /// </summary>
        /// <param name="cb">Делегат, который будет вызван</param>
        public static void RegisterProductInfoCallBack(ProductsInfoDelegate cb)
        {
            product_info_cb_ = cb;
        }

        /// <summary>
        /// Проверяет поддержку индекса продуктов
        /// </summary>
        /// <param name="product">Искомый индекс</param>
        /// <returns>True - продукт с индексом найден, false - не найден</returns>
        public static bool IsProductSupported(int product)
        {
            return Forwarding.Products.ProfileIsProductSupported(product);
        }

        /// <summary>
        /// Количество продуктов
        /// </summary>
        /// <param name="product">Номер продукта, для которого нужно вернуть количество</param>
        /// <returns>Количество продуктов</returns>
        public static int GetProductsCount(int product)
        {
            return Forwarding.Products.ProfileGetProductsCount(product);
        }

        /// <summary>
        /// The attribute lets native code call this static method under AOT builds. Without it the
        /// reverse P/Invoke cannot be generated there.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(ProductsInfoDelegateInternal))]
        internal static void ProductsInfoLoadedFunc(int count, IntPtr prodID, IntPtr price, IntPtr name,
                                                            IntPtr description, IntPtr priceAmount, IntPtr currency)
        {
            Debug.Log("ProductsInfoLoaded called. count = " + count);
            // An empty result, or missing id or price arrays, reaches the callback as null rather
            // than an empty array. The cache from any earlier load is left untouched.
            if (count == 0 || prodID == System.IntPtr.Zero || price == System.IntPtr.Zero) { Debug.Log("ProductsInfoLoadedFunc: no products found"); if (product_info_cb_ != null) product_info_cb_(null); return; }

            Debug.Log("ProductsInfoLoadedFunc convert");
            productInfo = new Product[count];
            var prodids = Tools.Convert.PtrToIntArray(prodID, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 1");
            var prices = Tools.Convert.PtrToStringArray(price, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 2");
            var names = Tools.Convert.PtrToStringArray(name, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 3");
            var descrs = Tools.Convert.PtrToStringArray(description, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 4");
            var prices_am = Tools.Convert.PtrToStringArray(priceAmount, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 5");
            var currs = Tools.Convert.PtrToStringArray(currency, count, true);
            Debug.Log("ProductsInfoLoadedFunc convert 6");

            Debug.Log("sizes: " + prodids.Length + ", " + prices.Length + ", " + (names != null ? names.Length : 0) + ", " + (descrs != null ? descrs.Length : 0)
                + ", " + (prices_am != null ? prices_am.Length : 0) + ", " + (currs != null ? currs.Length : 0));

            // Each field is set only when its array reaches index i. Missing entries keep
            // defaults: Id 0 and null strings.
            for (int i = 0; i < count; i++)
            {
                productInfo[i] = new Product();
                if (prodids != null && i < prodids.Length)      productInfo[i].Id = prodids[i];
                // The native "price" array fills FullPrice, while "priceAmount" below fills Price.
                if (prices != null && i < prices.Length)        productInfo[i].FullPrice = prices[i];
                if (names != null && i < names.Length)          productInfo[i].Name = names[i];
                if (descrs != null && i < descrs.Length)        productInfo[i].Description = descrs[i];
                if (prices_am != null && i < prices_am.Length)  productInfo[i].Price = prices_am[i];
                if (currs != null && i < currs.Length)          productInfo[i].Currency = currs[i];
            }
            Debug.Log("ProductsInfoLoadedFunc CB");
            if (product_info_cb_ != null)
            {
                Debug.Log("ProductsInfoLoadedFunc CallBack != null");
                product_info_cb_(productInfo);
            }
        }

        /// <summary>
        /// Получение информации о продукте по id.
        /// </summary>
        /// <param name="id">id продукта для которого необходимо получить информацию</param>
        /// <returns>Продукт с описанием и ценой или null, если информации нет</returns>
        public static Product GetProductByID(int id)
        {
            // Returns null until a load has succeeded. With duplicate ids the first entry wins,
            // and entries whose id was missing carry Id 0.
            if (productInfo == null) { Debug.Log("GetProductByID not avalible. Please, request products info again!"); return null; }
            foreach(var item in productInfo)
            {
                if (item.Id == id)
                    return item;
            }
            Debug.Log("GetProductByID: product not found");
            return null;
        }

        /// <summary>
        ///  Устарело, используйте GetProductByID
        /// </summary>
        [Obsolete("ProfileGetProductIndexBySku устаревший, пожалуйста используйте GetProductByID")]
        public static int ProfileGetProductIndexBySku(string sku)
        {
            Debug.Log("profileGetProductIndexBySKU sku:" + sku);
            // Error codes: -3 when native is unavailable, -4 for a null or empty sku. Anything
            // else is the native result.
            if (!Extern.Native.Available())
                return -3;
            if (sku == null || sku.Equals(""))
                return -4;
            // The buffer is freed as soon as the native call returns, so native code must copy the
            // string if it keeps it.
            IntPtr sku_ptr = Tools.Convert.StringToPtr(sku);
            int result = ProductsExtern.nativeGetProductIndexBySKU(sku_ptr);
            Marshal.FreeHGlobal(sku_ptr);
            return result;
        }

        /// <summary>
        /// Устарело, используйте GetProductByID
        /// </summary>
        [Obsolete("GetSkuByProductIndex устаревший, пожалуйста используйте GetProductByID")]
		public static string GetSkuByProductIndex(int index)
        {
            // Without native the result is an empty string, not null.
            if (!Extern.Native.Available())
                return "";
            return Tools.Convert.PtrToString(ProductsExtern.nativeGetSKUByProductIndex(index), true);
        }

        /// <summary>
        /// Получение информации о продукте по его названию
        /// </summary>
        /// <param name="name">Название продукта для которого необходимо получить информацию</param>
        /// <returns>Продукт с описанием и ценой или null, если информации нет</returns>
        public static Product GetProductByName(string name)
        {
            // Uses ordinal, case-sensitive string equality. The first product with a matching name
            // is returned.
            if (productInfo == null) { Debug.Log("GetProductByID not avalible. Please, request products info again!"); return null; }
            foreach (var item in productInfo)
            {
                if (item.Name == name)
                    return item;
            }
            Debug.Log("GetProductByID: product not found");
            return null;
        }

        /// <summary>
        /// Запрашивает информацию о продуктах
        /// </summary>
        public static void RequestProductsInfo()
        {
            // Without native nothing is requested, so the registered callback never fires.
            if (Extern.Native.Available())
            {
                Debug.Log("requestProductsInfo start");
                Forwarding.Products.NativeRequestProductsInfo();
            }
        }
    }
}
