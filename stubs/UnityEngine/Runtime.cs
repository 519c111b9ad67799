// Stand-in for the Unity engine, not the engine: time, input, logging, the application, coroutine
// waits and the attributes the scripts carry.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The host's fixed frame time.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>
        /// True for the one frame the host pressed the button in.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Engine.buttons.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log", "Debug", message?.ToString());
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the host's run.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("quit", "Application", "quit");
            Engine.QuitRequested = true;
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

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// AddComponent first adds the named types that the object lacks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
        {
            types = new[] { requiredComponent, requiredComponent2 };
        }
    }
}
