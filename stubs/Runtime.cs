// Stand-in for the Unity engine: input set by the host, time, the log, the camera and attributes. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return,
        Space,
        Escape
    }

    /// <summary>
    /// Keyboard, mouse and pads in one: the host holds buttons and keys by name and sets axes;
    /// each frame takes a snapshot, and Down and Up compare it with the one before.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        private static HashSet<string> _now = new HashSet<string>();
        private static HashSet<string> _before = new HashSet<string>();

        internal static void Snapshot()
        {
            _before = _now;
            _now = new HashSet<string>(Held);
        }

        public static float GetAxisRaw(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0;

        public static bool GetButton(string buttonName) => _now.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => _now.Contains(buttonName) && !_before.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => !_now.Contains(buttonName) && _before.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>
    /// The screen point is taken as an offset from the camera's position, in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        internal int order { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }
}
