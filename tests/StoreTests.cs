/*
 * Tests products, purchases, offers, promo bonuses, server articles and banners. The constructor
 * registers one purchase callback per test instance; it records each purchase as product, state
 * and data pairs, and tests compare the whole list at the end. A hook in the native library sets
 * how the store answers later purchases, and without it they end canceled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EvreBex.API;
using EvreBex.Banners;
using EvreBex.Extern;
using Xunit;

namespace EvreBex.Tests
{
    public class StoreTests : Host
    {
        /// <summary>
        /// Sets the state that later purchases resolve to; the tests pass 0 to get a completed
        /// purchase.
        /// </summary>
        [DllImport("hcsdkunity")]
        private static extern void hcsdkStubSetPurchaseAnswer(int state);

        private readonly List<string> purchases = new List<string>();

        public StoreTests()
        {
            Purchases.RegisterPurchaseCallback(delegate (int product, Purchases.PurchaseStates state, Dictionary<string, string> data)
            {
                // Pairs are joined in dictionary enumeration order, which is why the expected text
                // has order=7 before from=shop.
                purchases.Add(product + " " + state + (data == null ? " null" : string.Concat(data.Select(d => " " + d.Key + "=" + d.Value))));
            });
        }

        [Fact]
        public void ProductsInfoDeliversTheCatalogue()
        {
            Products.Product[] products = null;
            Products.RegisterProductInfoCallBack(delegate (Products.Product[] info) { products = info; });
            Init();
            Products.RequestProductsInfo();

            // The callback's array holds the same objects the lookups return. FullPrice joins
            // price and currency with a space, and name lookup is case-sensitive.
            Assert.Equal(2, products.Length);
            Products.Product big = Products.GetProductByID(1);
            Assert.Equal("Gold x1000", big.Name);
            Assert.Equal("A chest of gold", big.Description);
            Assert.Equal("4.99", big.Price);
            Assert.Equal("USD", big.Currency);
            Assert.Equal("4.99 USD", big.FullPrice);
            Assert.Same(products[0], Products.GetProductByName("Gold x100"));
            Assert.Null(Products.GetProductByID(7));
            Assert.Null(Products.GetProductByName("gold x100"));
            // Product 1 is supported and 2 is not. Nothing is owned yet, so the owned count for
            // product 0 is 0.
            Assert.True(Products.IsProductSupported(1));
            Assert.False(Products.IsProductSupported(2));
            Assert.Equal(0, Products.GetProductsCount(0));
        }

#pragma warning disable 618
        [Fact]
        public void ObsoleteSkuLookupsFollowTheReturnCodes()
        {
            Init();
            // A known SKU gives its index, an unknown one -1 and an empty string -4. The warning
            // for these obsolete calls is silenced around this test.
            Assert.Equal(1, Products.ProfileGetProductIndexBySku("gold.big"));
            Assert.Equal(-1, Products.ProfileGetProductIndexBySku("gold.none"));
            Assert.Equal(-4, Products.ProfileGetProductIndexBySku(""));
            Assert.Equal("gold.small", Products.GetSkuByProductIndex(0));
            Core.Terminate();

            Core.DisableNative(true);
            // The same lookup returns -3 when native calls are disabled.
            Assert.Equal(-3, Products.ProfileGetProductIndexBySku("gold.big"));
        }
#pragma warning restore 618

        [Fact]
        public void PurchasesAreCanceledByTheUnpaidStore()
        {
            Init();
            // Valid products are accepted and then canceled, and the first comes back with its
            // data pairs. Product 5 is refused without a callback, and restoring with nothing
            // owned adds no entry.
            Assert.True(Purchases.PurchaseProduct(0, new Dictionary<string, string> { { "order", "7" }, { "from", "shop" } }));
            Assert.True(Purchases.PurchaseProduct(1));
            Assert.False(Purchases.PurchaseProduct(5));
            Purchases.RestoreTransactions(false);

            Assert.Equal(new[] { "0 PURCHASE_STATE_CANCELED order=7 from=shop", "1 PURCHASE_STATE_CANCELED null" }, purchases);
            Assert.Equal(0, Products.GetProductsCount(0));
        }

        [Fact]
        public void APaidPurchaseIsOwnedAndRestored()
        {
            Init();
            // With answer 0 the purchase completes, product 1 is owned once, and restoring reports
            // it a second time as purchased.
            hcsdkStubSetPurchaseAnswer(0);
            Purchases.PurchaseProduct(1);
            Assert.Equal(1, Products.GetProductsCount(1));
            Purchases.RestoreTransactions(false);

            Assert.Equal(new[] { "1 PURCHASE_STATE_PURCHASED null", "1 PURCHASE_STATE_PURCHASED null" }, purchases);
            Assert.Contains("synapsy initialized", Capture(Purchases.InitSynapsy));
        }

        [Fact]
        public void OffersCarryTheirParsedBonuses()
        {
            Offers.Offer[] offers = null;
            Offers.RegisterGetOffersCallBack(delegate (Offers.Offer[] list) { offers = list; });
            Init();
            Offers.Get();

            // The offer's bonuses arrive parsed into a dictionary, gold 100 and gems 5.
            Offers.Offer offer = Assert.Single(offers);
            Assert.Equal("summer", offer.id);
            Assert.Equal("Summer pack", offer.description);
            Assert.Equal("https://offers.example/summer", offer.url);
            Assert.Equal("summer.png", offer.image);
            Assert.Equal(new Dictionary<string, string> { { "gold", "100" }, { "gems", "5" } }, offer.bonuses);
        }

        [Fact]
        public void PromoBonusesAndPromocodeForm()
        {
            Dictionary<string, string> bonuses = null;
            Promo.SetBonusesCallback(delegate (Dictionary<string, string> b) { bonuses = b; });
            Init();
            // Checking bonuses for 1 delivers gold 50 and lives 3. Showing the promocode form then
            // blocks GUI input.
            Promo.CheckBonuses(1);

            Assert.Equal(new Dictionary<string, string> { { "gold", "50" }, { "lives", "3" } }, bonuses);
            Assert.True(Promo.IsBonusesSupported());
            Assert.True(Promo.IsPromocodeSupported());
            Assert.Contains("promocode form shown", Capture(Promo.ShowPromocodeForm));
            Assert.True(GUI.IsInputBlocked());
        }

        [Fact]
        public void ServerArticlesCountShowAndHide()
        {
            List<int> inits = new List<int>();
            // Before Init the callback is never called. After Init it receives channel 3 and the
            // count of 2 fresh articles.
            ServerArticles.Init(3, delegate (int channel, int fresh) { inits.Add(channel); inits.Add(fresh); });
            Assert.Empty(inits);
            Init();
            ServerArticles.Init(3, delegate (int channel, int fresh) { inits.Add(channel); inits.Add(fresh); });
            Assert.Equal(new[] { 3, 2 }, inits);
            Assert.True(ServerArticles.IsSupported());
            // true counts all 5 articles and false only the 2 fresh ones; after Show the fresh
            // count drops to 0.
            Assert.Equal(5, ServerArticles.GetQuantity(true));
            Assert.Equal(2, ServerArticles.GetQuantity(false));

            string output = Capture(delegate
            {
                ServerArticles.ShowButton(10, 20, ServerArticles.Anchor.LEFT | ServerArticles.Anchor.TOP);
                ServerArticles.HideButton();
            });
            // LEFT | TOP reaches the native side as anchor 20.
            Assert.Contains("articles button shown at (10, 20), anchor 20", output);
            Assert.Contains("articles button hidden", output);

            ServerArticles.Show();
            Assert.True(ServerArticles.IsShown());
            Assert.Equal(0, ServerArticles.GetQuantity(false));
            ServerArticles.Hide();
            Assert.False(ServerArticles.IsShown());
        }

        [Fact]
        public void BannersPlayOnlyAfterTheirInitialization()
        {
            // Neither banner prints anything here: the fullscreen one is set up before Init, and
            // the small one plays without having been set up.
            string refused = Capture(delegate
            {
                TalriNixFull.Initialize(TalrinixAD.MoveType.FROM_TOP);
                Init();
                TalriNixSmall.Play();
            });
            Assert.DoesNotContain("banner", refused);

            string output = Capture(delegate
            {
                TalriNixFull.Initialize(TalrinixAD.MoveType.FROM_BOTTOM);
                // The fullscreen banner is printed with align 2 and a zero offset. The small one
                // takes its move type, align and offset from the arguments, printed as 2, 1 and
                // (5, 6).
                TalriNixSmall.Initialize(TalrinixAD.MoveType.FROM_LEFT_TOP, TalrinixAD.Align.RIGHT, 5, 6);
                TalriNixFull.Play();
                TalriNixSmall.Play();
            });
            Assert.Contains("fullscreen banner set up: move type 1, align 2, offset (0, 0)", output);
            Assert.Contains("small banner set up: move type 2, align 1, offset (5, 6)", output);
            Assert.Contains("fullscreen ad shown", output);
            Assert.Contains("small banner shown", output);
            // A playing fullscreen ad blocks GUI input until Stop is called.
            Assert.True(GUI.IsInputBlocked());

            TalriNixFull.Stop();
            Assert.False(GUI.IsInputBlocked());
        }
    }
}
