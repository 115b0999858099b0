/*
 * Covers the device-level API using the Host base class. The tests check localization listing and
 * switching, multilang detection, manifest metadata by platform, PNG decoding and pixel flipping,
 * analytics dispatch, the device id and connection details, and the input block after a popup.
 * Expected strings such as test-device-42 and googleplay are fixed answers of the test setup.
 */
using System;
using System.Text;
using EvreBex.API;
using UnityEngine;
using Xunit;

using GUI = EvreBex.API.GUI;

namespace EvreBex.Tests
{
    public class DeviceTests : Host
    {
        [Fact]
        public void LocalizationsAreListedAndSwitched()
        {
            // The locale order given to Init sets the indexes: en is 0, ru is 1 and de is 2.
            Init("en;ru;de");
            Assert.Equal(new[] { "en", "ru", "de" }, Localization.GetShortNames());
            // Full names come back in the same order as the short names.
            Assert.Equal(new[] { "English", "Русский", "Deutsch" }, Localization.GetActiveLocalizationFullName());

            Localization.Activate(1);
            Assert.Equal("ru", Localization.GetActiveLocalizationShort());
            Localization.Activate("de");
            Assert.Equal(2, Localization.GetActiveLocalizationIndex());
            // With de, the last locale, active, ActivateNext stays at 2, and ActivatePrev then
            // moves to 1.
            Assert.Equal(2, Localization.ActivateNext());
            Assert.Equal(1, Localization.ActivatePrev());
            // Index 3 is out of range for three locales and fr is not in the list, so both leave
            // ru active at index 1.
            Localization.Activate(3);
            Localization.Activate("fr");
            Assert.Equal(1, Localization.GetActiveLocalizationIndex());
            Core.Terminate();

            // After Terminate, with native disabled, the queries return null and ActivateNext
            // returns 0.
            Core.DisableNative(true);
            Assert.Null(Localization.GetShortNames());
            Assert.Null(Localization.GetActiveLocalizationShort());
            Assert.Equal(0, Localization.ActivateNext());
        }

        [Fact]
        public void StringsAreMultilangWithSeveralLocales()
        {
            Init("en;ru");
            // Two locales make the strings multilang; after a restart with one locale they are
            // not.
            Assert.True(Strings.StringsIsMultilang());
            Core.Terminate();
            Init("en");
            Assert.False(Strings.StringsIsMultilang());
        }

        [Fact]
        public void ManifestMetadataIsReadOnAndroidOnly()
        {
            Init();
            // The same key is answered on the default platform and returns an empty string once
            // the platform is switched to iPhone.
            Assert.Equal("googleplay", ManifestMetadata.GetManifestMetadata("store"));
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Equal("", ManifestMetadata.GetManifestMetadata("store"));
        }

        [Fact]
        public void LoadTextureDecodesAPng()
        {
            Init();
            // A 2x1 RGBA PNG: opaque red, then green at half alpha.
            byte[] png = Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAYAAAD0In+KAAAAD0lEQVR42mP4z8DwHwgbABB5A37EGHKQAAAAAElFTkSuQmCC");
            // LoadTexture returns an Image32 whose width, height and row-ordered pixels come from
            // the PNG.
            Graphics.Image32 image = Graphics.LoadTexture(png);

            Assert.Equal(2, image.width);
            Assert.Equal(1, image.height);
            Assert.Equal(new[] { new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 128) }, image.pixels);
            // The three-argument form also decodes valid bytes and returns an object.
            Assert.NotNull(Graphics.LoadTexture(png, false, false));
        }

        [Fact]
        public void LoadTextureOfNoImageGivesTheDefault()
        {
            Init();
            // Text, null or a single byte give a default Image32 with null pixels and zero width
            // rather than an exception.
            Assert.Null(Graphics.LoadTexture(Encoding.ASCII.GetBytes("not an image")).pixels);
            Assert.Null(Graphics.LoadTexture(null).pixels);
            Assert.Equal(0, Graphics.LoadTexture(new byte[] { 0x89 }).width);
            // The three-argument form returns null for bytes it cannot decode.
            Assert.Null(Graphics.LoadTexture(new byte[] { 1, 2, 3 }, true, true));
        }

        [Fact]
        public void FlipPixelsMirrorsEachAxis()
        {
            // Pixels are numbered 0 to 5 in their red channel so that each flip can be read back.
            // Laid out 3 wide and 2 high, they form the rows 0 1 2 and 3 4 5.
            Color32[] pixels = new Color32[6];
            for (byte i = 0; i < 6; i++)
                pixels[i] = new Color32(i, 0, 0, 0);

            // The first flag reverses each row, so 0 1 2 becomes 2 1 0. The second swaps the rows,
            // so 3 4 5 comes first.
            Assert.Equal(new byte[] { 2, 1, 0, 5, 4, 3 }, Array.ConvertAll(Graphics.FlipPixels(pixels, 3, 2, true, false), p => p.r));
            Assert.Equal(new byte[] { 3, 4, 5, 0, 1, 2 }, Array.ConvertAll(Graphics.FlipPixels(pixels, 3, 2, false, true), p => p.r));
        }

        [Fact]
        public void AnalyticsEventsAreSentInOrderOnce()
        {
            Init();
            // Tracked events wait for DispatchEvents, and parameters are printed after the event
            // name.
            Analytics.Track("start");
            Analytics.Track("level", "number=2");

            Assert.Equal("[hcsdkunity] analytics sent: start\n[hcsdkunity] analytics sent: level number=2\n",
                Capture(Analytics.DispatchEvents));
            // A second dispatch prints nothing, so each event is sent only once.
            Assert.Equal("", Capture(Analytics.DispatchEvents));
        }

        [Fact]
        public void DeviceIdAndConnectionComeFromTheDevice()
        {
            Init();
            Assert.Equal("test-device-42", Device.GetDeviceID());
            // ConnectionInfoType returns the numeric and text forms together: type 1 goes with
            // WIFI and subtype 0 with none.
            Device.ConnectionDetails connection = Device.ConnectionInfoType();
            Assert.True(connection.connected);
            Assert.Equal(1, connection.type);
            Assert.Equal("WIFI", connection.typeString);
            Assert.Equal(0, connection.subtype);
            Assert.Equal("none", connection.subtypeString);
        }

        [Fact]
        public void PopUpBlocksInputUntilARelease()
        {
            Init();
            // The popup, rate-me and action params each report to the console.
            string output = Capture(delegate
            {
                GUI.ShowPopUp("Hello");
                Assert.True(GUI.ShowRateMe());
                GUI.SetActionParams(true, false);
            });
            Assert.Contains("popup shown: Hello", output);
            Assert.Contains("rate me shown", output);
            Assert.Contains("action params: error messages on, progress bar off", output);

            // After the popup, the first frame with a release leaves input blocked, and the next
            // frame clears it.
            SetTouch(0, TouchPhase.Ended, 1, 1);
            Core.TouchLocked();
            Assert.True(GUI.IsInputBlocked());
            Core.TouchLocked();
            Assert.False(GUI.IsInputBlocked());
        }
    }
}
