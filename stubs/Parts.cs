// Stand-in for the Unity engine: time, input, logging, 2D physics, rendering and sound parts, all headless.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Write("Warning: " + message);
        public static void LogError(object message) => Engine.Write("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public enum KeyCode { None, Escape, R }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        /// <summary>
        /// This stub reports a press only for button 0, so any other button number gives false,
        /// whereas Unity also reports other mouse buttons, such as 1 for right and 2 for middle.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Screen and world are one to one here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(Engine.Layers, layerName);
    }

    public class Collider2D : Behaviour { }

    // An axis-aligned box of size centred on its object; scale is not applied.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(BoxCollider2D other) =>
            Math.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2
            && Math.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    /// <summary>
    /// Raycast here ignores its direction even when it is not zero and tests only the origin,
    /// whereas Unity casts a ray along a non-zero direction.
    /// </summary>
    public static class Physics2D
    {
        // With a zero direction this is a point test; the newest collider wins where boxes overlap.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Engine.Colliders().LastOrDefault(c => c.Holds(origin)) };

        /// <summary>
        /// A collider counts here when its centre lies within the radius, however far its box
        /// reaches, unlike Unity, which tests the collider's shape against the circle.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(c.transform.position, point) <= radius).ToArray<Collider2D>();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class AudioClip : Object { }

    // No speaker: a sound played is a log line naming its clip.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Write("Sound: " + clip.name);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
