// Stand-in for Unity's time, input, screen, log and inspector attributes (the engine is not on these machines).
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The stand-in's fixed frame step, in seconds.</summary>
        public const float step = 0.02f;

        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode released;

        public static bool GetKeyUp(KeyCode key) { return key == released; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
