/*
 * Exercises the core life cycle through the public API, using helpers from the Host base class.
 * The tests check that initializing twice reports only once, and that fake mode stays
 * uninitialized with fixed default answers. They also check that frames advance in whole
 * milliseconds and how touches interact with the demo dialog and the input lock. The last test
 * checks that Terminate stops frame output.
 */
using System;
using System.Collections.Generic;
using EvreBex.API;
using UnityEngine;
using Xunit;

namespace EvreBex.Tests
{
    public class CoreTests : Host
    {
        [Fact]
        public void InitializeNativelyCreatesCoreCmpAndDefaultProfileOnce()
        {
            // Each init result is added to the list, so a repeated report would show up as an
            // extra entry.
            List<bool> results = new List<bool>();
            Core.RegisterInitCallback(delegate (bool result) { results.Add(result); });
            Init();
            // The second Init must neither fire the callback again nor create a second default
            // profile.
            Init();

            Assert.Equal(new[] { true }, results);
            Assert.True(Core.Initialized());
            Assert.NotNull(GameObject.Find("CoreCmp"));
            Assert.Equal(1, Profile.GetQuantity());
            // Profile 0 is the single profile created on the first start.
            Assert.Equal("defaultUnityName", Profile.ProfileGetNameByIndex(0));
        }

        [Fact]
        public void FakeModeLoadsPropertiesAndReturnsDefaults()
        {
            List<bool> results = new List<bool>();
            Core.RegisterInitCallback(delegate (bool result) { results.Add(result); });
            // DisableNative is set before Init, so Init takes the fake path and reports false.
            Core.DisableNative(true);
            Init();

            Assert.Equal(new List<bool> { false }, results);
            Assert.False(Core.Initialized());
            // Properties still load in fake mode: a known key gives its value and an unknown key
            // gives null.
            Assert.Equal("2.5.1", Properties.Get("app.version", null));
            Assert.Null(Properties.Get("no.such.key", null));
            // -2 from Create and -1 from GetQuantity are fake-mode answers, not counts.
            Assert.Equal(-2, Profile.Create("Ann"));
            Assert.Equal("", Core.GetApplicationVersion());
            Assert.False(GUI.IsInputBlocked());
            Assert.Equal(-1, Profile.GetQuantity());
            Assert.False(Core.TouchLocked());
        }

        [Fact]
        public void FramesUpdateInWholeMillisecondsAndDraw()
        {
            Init();
            // Capture collects the console output of the delegate, where the plugin reports each
            // drawn frame.
            string output = Capture(delegate { Frame(); Frame(); });

            // Each frame adds 16 whole milliseconds, so two frames reach 32 ms.
            Assert.Contains("frame 1 drawn at 16 ms", output);
            Assert.Contains("frame 2 drawn at 32 ms", output);

            // A negative frame time makes the update fail, and TouchLocked surfaces that failure
            // as an exception mentioning Update failed.
            Time.deltaTime = -0.01f;
            Exception e = Assert.Throws<Exception>(() => Core.TouchLocked());
            Assert.Contains("Update failed", e.Message);
        }

        [Fact]
        public void TouchesOnADemoDialogAreFlippedAndHandled()
        {
            Init();
            Core.ShowDemoDialog();
            // A press while the dialog is up is taken by the plugin, so TouchLocked is true.
            SetTouch(0, TouchPhase.Began, 100, 300);
            Assert.True(Core.TouchLocked());

            SetTouch(0, TouchPhase.Ended, 100, 300);
            // The release is still locked. A y of 300 comes back as 1620, measured from the other
            // edge, and the release closes the dialog.
            string output = Capture(delegate { Assert.True(Core.TouchLocked()); });
            Assert.Contains("release of pointer 0 at (100, 1620)", output);
            Assert.Contains("demo dialog closed", output);

            // With no touches the lock clears. With the dialog gone, a new press is no longer
            // locked.
            Input.touches = new Touch[0];
            Assert.False(Core.TouchLocked());
            SetTouch(0, TouchPhase.Began, 100, 300);
            Assert.False(Core.TouchLocked());

            // A stationary finger 0 and an ended finger 1 arrive in one frame. The lock stays true
            // while input blocking is off.
            Core.ShowDemoDialog();
            Touch held = new Touch();
            held.phase = TouchPhase.Stationary;
            Touch released = new Touch();
            released.fingerId = 1;
            released.phase = TouchPhase.Ended;
            Input.touches = new Touch[] { held, released };
            Assert.True(Core.TouchLocked());
            Assert.False(GUI.IsInputBlocked());
        }

        [Fact]
        public void MovesOfAFingerPressedOnAWindowStayLockedAfterTheWindowCloses()
        {
            Init();
            Core.ShowDemoDialog();
            // Finger 0 presses on the dialog, and then finger 1 releases and closes it.
            SetTouch(0, TouchPhase.Began, 10, 10);
            Core.TouchLocked();
            SetTouch(1, TouchPhase.Ended, 10, 10);
            Core.TouchLocked();
            Assert.False(GUI.IsInputBlocked());

            // Moves of finger 0 stay locked after the dialog is gone, until that finger is
            // released. After that, its moves are free.
            SetTouch(0, TouchPhase.Moved, 20, 20);
            Assert.True(Core.TouchLocked());
            SetTouch(0, TouchPhase.Ended, 20, 20);
            Assert.False(Core.TouchLocked());
            SetTouch(0, TouchPhase.Moved, 20, 20);
            Assert.False(Core.TouchLocked());
        }

        [Fact]
        public void TerminateLeavesTheSdkUninitializedAndStopsFrames()
        {
            Init();
            // The version is readable only while initialized.
            Assert.Equal("2.5.1", Core.GetApplicationVersion());
            Core.Terminate();

            Assert.False(Core.Initialized());
            // After Terminate, a frame prints nothing.
            Assert.Equal("", Capture(Frame));
        }
    }
}
