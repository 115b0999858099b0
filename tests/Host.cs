/*
 * Shared base for the tests: it sets the engine globals the SDK reads, drives frames and touches,
 * and records console output. xUnit creates a new instance for every test, so the constructor
 * resets the globals before each test, and Dispose terminates the SDK, turns native calls back on
 * and restores the platform afterwards. Parallel test runs are switched off for the assembly
 * because all of this state is static.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using EvreBex.API;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvreBex.Tests
{
    /// <summary>
    /// Plays the engine's part for the tests, and leaves the SDK terminated after each test.
    /// </summary>
    public abstract class Host : IDisposable
    {
        /// <summary>
        /// These libc calls let Capture redirect descriptor 1, which native code writes to directly
        /// and which Console.SetOut cannot reach.
        /// </summary>
        [DllImport("libc")]
        private static extern int dup(int fd);
        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);
        [DllImport("libc")]
        private static extern int open(string path, int flags);
        [DllImport("libc")]
        private static extern int close(int fd);

        protected Host()
        {
            // Makes relative paths resolve against the test binaries' folder, wherever the runner
            // starts.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Screen.height = 1920;
            Time.deltaTime = 0.0167f;
            Input.touches = new Touch[0];
            // Clears any init callback a previous test left registered.
            Core.RegisterInitCallback(null);
        }

        public void Dispose()
        {
            // Checks first because some tests already call Core.Terminate themselves.
            if (Core.Initialized())
                Core.Terminate();
            Core.DisableNative(false);
            Application.platform = RuntimePlatform.Android;
        }

        protected static void Init(string locales = "en;ru")
        {
            Core.Initialize(locales, false, 10, 1, 0);
        }

        /// <summary>
        /// One engine frame: the update message, then the late one.
        /// </summary>
        protected static void Frame()
        {
            GameObject coreCmp = GameObject.Find("CoreCmp");
            coreCmp.SendMessage("Update");
            coreCmp.SendMessage("LateUpdate");
        }

        protected static void SetTouch(int finger, TouchPhase phase, float x, float y)
        {
            Touch touch = new Touch();
            touch.fingerId = finger;
            touch.phase = phase;
            touch.position = new Vector2(x, y);
            Input.touches = new Touch[] { touch };
        }

        /// <summary>
        /// Returns what the action printed: the plug-in stand-in's lines, then the managed ones.
        /// </summary>
        protected static string Capture(Action action)
        {
            string path = Path.GetTempFileName();
            TextWriter console = Console.Out;
            StringWriter managed = new StringWriter();
            // A copy of descriptor 1 is kept so the real stdout can be put back afterwards.
            int saved = dup(1);
            int fd = open(path, 1 | 0x200);
            dup2(fd, 1);
            // dup2 holds its own reference to the file, so the descriptor returned by open can be
            // closed at once.
            close(fd);
            Console.SetOut(managed);
            try
            {
                action();
            }
            finally
            {
                // This runs in finally so that an action that throws still leaves the console
                // restored.
                dup2(saved, 1);
                close(saved);
                Console.SetOut(console);
            }
            // The native lines always come first, whatever order things were printed in, because
            // the file is read before the managed buffer is appended.
            string text = File.ReadAllText(path) + managed;
            File.Delete(path);
            return text;
        }
    }
}
