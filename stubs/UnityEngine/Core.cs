// Stand-in for the Unity engine: Time, Input, Screen, Camera, Debug, Application, Animator,
// Canvas and the inspector attributes. The host sets keys, clicks and the mouse through Input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// In this stub only button 0 can read as pressed; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        /// <summary>-1, 0 or 1 from A/D and the left/right arrows ("Horizontal") or S/W and down/up ("Vertical").</summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) =>
            (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);

        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>The left button goes down for the next frame.</summary>
        public static void Click() => mouseDown = true;

        internal static void EndFrame() => mouseDown = false;

        internal static void Reset()
        {
            held.Clear();
            mouseDown = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 600 here, unlike Unity, which gives the real window
        /// size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>An orthographic camera: the screen spans 2 × orthographicSize world units of height around it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// The given z passes through unchanged here; in Unity it is a distance from the camera, so
        /// the result's z depends on the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);

        /// <summary>
        /// The result's z is always 0 in this stub; Unity gives the point's depth from the camera
        /// there.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            Screen.width / 2f + (position.x - transform.position.x) / UnitsPerPixel,
            Screen.height / 2f + (position.y - transform.position.y) / UnitsPerPixel, 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host then ends.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    /// <summary>Keeps the parameter values it is given; there is no controller behind it.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (Animator)base.CopyTo(owner);
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
