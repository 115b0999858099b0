/*
 * Stands in for the Unity engine around the SDK. It fixes the static screen size and frame time
 * and registers a callback that prints the init result. It starts the SDK and then reads back the
 * version, device, active profile and languages. Five frames then go through the CoreCmp object,
 * with Input.touches changed between them so the demo dialog sees a press and then a release.
 * After each frame it prints whether the plugin holds input. Terminate comes last, and the final
 * line checks that the SDK no longer reports itself initialized.
 */
using System;
using EvreBex.API;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: sets the screen, initializes the SDK, drives a few frames through
    /// CoreCmp and prints what comes back. Run it from this folder, beside its kdsch file.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Screen.width = 1080;
            Screen.height = 1920;
            Time.deltaTime = 0.0167f;

            // The callback goes in before Initialize so that the init result has a receiver when
            // it is reported.
            Core.RegisterInitCallback(delegate (bool result) { Console.WriteLine("Init result: " + result); });
            Core.Initialize("en;ru", false, 10, 1, 0);
            Console.WriteLine("Application version: " + Core.GetApplicationVersion());
            Console.WriteLine("Device: " + Device.GetDeviceID());
            Console.WriteLine("Active profile: " + Profile.ProfileGetNameByIndex(Profile.GetActiveProfileIndex()));
            Console.WriteLine("Languages: " + string.Join(", ", Localization.GetActiveLocalizationFullName()));

            // Initialize creates CoreCmp. If it were absent, Find would return null and the first
            // Frame call would throw on SendMessage.
            GameObject coreCmp = GameObject.Find("CoreCmp");
            Frame(coreCmp, "no touch");
            Core.ShowDemoDialog();
            Frame(coreCmp, "demo dialog up, no touch");
            Input.touches = new Touch[] { NewTouch(TouchPhase.Began) };
            Frame(coreCmp, "touch began");
            Input.touches = new Touch[] { NewTouch(TouchPhase.Ended) };
            Frame(coreCmp, "touch ended");
            Input.touches = new Touch[0];
            Frame(coreCmp, "no touch");

            Core.Terminate();
            Console.WriteLine("Initialized after Terminate: " + Core.Initialized());
        }

        /// <summary>
        /// Builds a touch at x 540, which is half of the 1080 width set above, in the given phase.
        /// </summary>
        static Touch NewTouch(TouchPhase phase)
        {
            Touch touch = new Touch();
            touch.phase = phase;
            touch.position = new Vector2(540, 200);
            return touch;
        }

        /// <summary>
        /// Runs one engine frame by sending Update and then LateUpdate to CoreCmp in that order.
        /// Afterwards it asks the plugin whether it is keeping input for itself.
        /// </summary>
        static void Frame(GameObject coreCmp, string what)
        {
            coreCmp.SendMessage("Update");
            coreCmp.SendMessage("LateUpdate");
            Console.WriteLine("Frame (" + what + "): input blocked = " + GUI.IsInputBlocked());
        }
    }
}
