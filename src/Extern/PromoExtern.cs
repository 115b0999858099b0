/*
 * Binds promotions. Bonuses have a support query and a check that takes a number, and the check's
 * result comes back through the delegate given to nativeSetBonusesCB. Promocodes have only a
 * support query and a form to show.
 */
using System;
using System.Runtime.InteropServices;

namespace EvreBex.Extern
{
    /// <summary>
    /// P/Invoke declarations for promotion bonuses.
    /// </summary>
    class BonusesExtern
    {
        [DllImport("hcsdkunity", EntryPoint = "nativeIsBonusesSupported")]
        internal static extern bool nativeIsBonusesSupported();

        [DllImport("hcsdkunity", EntryPoint = "nativeCheckBonuses")]
        internal static extern void nativeCheckBonuses(Int32 num);

        /// <summary>
        /// The library keeps this delegate, so the managed side must hold it for as long as checks
        /// may report.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeSetBonusesCB")]
        internal static extern void nativeSetBonusesCB(API.Promo.internalBonusesDelegate del);
    }

    /// <summary>
    /// P/Invoke declarations for promocodes.
    /// </summary>
    class PromocodesExtern
    {
        /// <summary>
        /// The managed name starts with a capital N, unlike the others, while the entry point is
        /// still nativeShowPromocodeForm.
        /// </summary>
        [DllImport("hcsdkunity", EntryPoint = "nativeShowPromocodeForm")]
        internal static extern void NativeShowPromocodeForm();

        [DllImport("hcsdkunity", EntryPoint = "nativeIsPromocodeSupported")]
        internal static extern bool nativeIsPromocodeSupported();
    }
}
