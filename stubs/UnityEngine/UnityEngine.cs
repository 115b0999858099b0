// Stand-in for the Unity engine: only the members that the SDK and the example call. The host
// (the example or a test) plays the engine's part by setting the static state below and by
// sending the per-frame messages to the game objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AOT
{
    /// <summary>
    /// Marks a static method that native code calls back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The engine's log, written to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static bool isEditor = false;
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>
        /// The engine hands the URL to the system browser; here it is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[UnityEngine] OpenURL " + url);
        }
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceVersion = "OpenGL ES 3.0";
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float deltaTime = 0.0167f;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// The touches of the current frame, as the host sets them.
        /// </summary>
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public class MonoBehaviour
    {
    }

    public class GameObject
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        private readonly string name;

        public GameObject(string name)
        {
            this.name = name;
            objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method of that name on every component that has one, as the engine does
        /// with its per-frame messages.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, null);
            }
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    /// <summary>
    /// Holds the pixels it is given; there is no GPU to upload them to.
    /// </summary>
    public class Texture2D
    {
        private Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
        {
            pixels = new Color32[width * height];
        }

        public void SetPixels32(Color32[] colors)
        {
            pixels = colors;
        }

        public void Apply()
        {
        }
    }
}
