// A stand-in for the Unity engine: time, input, logging, quitting, resources and coroutine waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        Mouse0 = 323
    }

    /// <summary>
    /// Down and up are true for the one frame after the host pressed or released the key; a mouse
    /// button is KeyCode.Mouse0 and up.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static GameObject pointedAt;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>The host presses a key or mouse button.</summary>
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        /// <summary>The host releases a key or mouse button.</summary>
        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        /// <summary>The host moves the pointer onto an object, or off every object with null.</summary>
        public static void PointAt(GameObject target)
        {
            pointedAt = target;
        }
    }

    public static class Application
    {
        internal static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        /// <summary>The asset of that name in the Resources folder beside the program, or null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || !Directory.EnumerateFiles(folder, path + ".*").Any())
                return null;
            return new T { name = path };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
