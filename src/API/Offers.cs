/*
 * Requests offers from native code and turns the reply into Offer structs for one registered
 * delegate. Get only starts the request. The data comes back in GetOffersCompletedCallback as five
 * parallel arrays of count string pointers, which are read, parsed and handed to on_get_offers.
 * RegisterGetOffersCallBack replaces any earlier delegate. With none registered, the reply is
 * logged and dropped before any pointer is read.
 */
using AOT;
using EvreBex.Extern;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace EvreBex.API
{
    public static class Offers
    {

        #region Structures

        public struct Offer
        {
            public string id;
            public string description;
            public string url;
            public string image;
            /// <summary>
            /// Filled from a string of '|'-separated "key;value" pairs.
            /// </summary>
            public Dictionary<string, string> bonuses;
        }

        #endregion

        #region Delegates
        public delegate void GetOffersDelegate(Offer[] offer);

        internal delegate void GetOffersInternalCallbackDelegate(
            int count,
            IntPtr id, 
            IntPtr description, 
            IntPtr url, 
            IntPtr image,
            IntPtr bonuses);

        #endregion

        /// <summary>
        /// Holds one delegate at a time. Each registration replaces the previous one.
        /// </summary>
        private static GetOffersDelegate on_get_offers = null;

        public static void RegisterGetOffersCallBack(GetOffersDelegate cb)
        {
            on_get_offers = cb;
        }
        public static void Get()
        {
            if (Native.Available())
            {
                OffersExtern.nativeGetOffers();
            }
        }

        /// <summary>
        /// Each pointer argument addresses an array of count string pointers, so entry i of every
        /// array belongs to offer i. When count is 0, an empty array is delivered.
        /// </summary>
        [MonoPInvokeCallback(typeof(GetOffersInternalCallbackDelegate))]
        internal static void GetOffersCompletedCallback(int count, IntPtr id, IntPtr description, IntPtr url, IntPtr image, IntPtr bonuses)
        {
            Debug.Log("GetOffersCompletedCallback count = " + count);
            if (on_get_offers == null)
            {
                Debug.Log("Get Offers Callback is null");
                return;
            }

            // The pointer arrays are copied into managed memory first, and each string is read
            // from them afterwards.
            IntPtr[] pt_id = new IntPtr[count];
            IntPtr[] pt_desc = new IntPtr[count];
            IntPtr[] pt_url = new IntPtr[count];
            IntPtr[] pt_image = new IntPtr[count];
            IntPtr[] pt_bonuses = new IntPtr[count];

            Marshal.Copy(id, pt_id, 0, count);
            Marshal.Copy(description, pt_desc, 0, count);
            Marshal.Copy(url, pt_url, 0, count);
            Marshal.Copy(image, pt_image, 0, count);
            Marshal.Copy(bonuses, pt_bonuses, 0, count);

            Offer[] offers = new Offer[count];
            for (int i = 0; i < count; ++i)
            {
                Offer o = new Offer();
                // Get Simple data
                o.id = Marshal.PtrToStringAnsi(pt_id[i]);
                o.description = Marshal.PtrToStringAnsi(pt_desc[i]);
                o.url = Marshal.PtrToStringAnsi(pt_url[i]);
                o.image = Marshal.PtrToStringAnsi(pt_image[i]);

                // Get bonuses
                string bonus_rough = Marshal.PtrToStringAnsi(pt_bonuses[i]);
                // Splitting on '|' and then on ';' turns "gold;100|gems;5" into {gold: "100",
                // gems: "5"}. Empty segments from "||" are dropped.
                string[] bonus_pairs = bonus_rough.Split(new char[] { '|' },
                    StringSplitOptions.RemoveEmptyEntries);

                o.bonuses = new Dictionary<string, string>();
                foreach (var p in bonus_pairs)
                {
                    string[] s = p.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);

                    // Malformed pairs are skipped, and a repeated key keeps its last value.
                    if (s.Length == 2)
                        o.bonuses[s[0]] = s[1];
                }

                offers[i] = o;
            }
            on_get_offers(offers);
        }
    }
}
