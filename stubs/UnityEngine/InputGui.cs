// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        /// <summary>
        /// Writable so the host can place the cursor; Unity's is read-only and follows the real
        /// mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        static void Set(string id, bool on)
        {
            if (on == held.Contains(id)) return;
            if (on) { held.Add(id); down.Add(id); } else { held.Remove(id); up.Add(id); }
        }
        static string Key(KeyCode k) => k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9 ? ((int)k - 48).ToString() : k.ToString().ToLowerInvariant();
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetButton(string name, bool on) { Set("b:" + name, on); }
        public static void SetKey(KeyCode key, bool on) { Set("k:" + Key(key), on); }
        public static void SetMouseButton(int button, bool on) { Set("m:" + button, on); }

        /// <summary>
        /// An axis never set reads 0, and raw and smoothed values are the same; Unity throws for an
        /// axis or button not set up in its input manager and smooths GetAxis for keys.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetButton(string name) => held.Contains("b:" + name);
        public static bool GetButtonDown(string name) => down.Contains("b:" + name);
        public static bool GetKeyDown(string name) => down.Contains("k:" + name);
        public static bool GetMouseButtonDown(int b) => down.Contains("m:" + b);
        public static bool GetMouseButtonUp(int b) => up.Contains("m:" + b);

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { axes.Clear(); held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool showCursor = true, lockCursor;
    }

    public static class Debug
    {
        public static void Log(object m) { Console.Out.WriteLine("LOG: " + m); }
        public static void Log(object m, Object context) { Log(m); }
        public static void LogWarning(object m) { Console.Out.WriteLine("WARNING: " + m); }
        public static void LogWarning(object m, Object context) { LogWarning(m); }
        public static void LogError(object m) { Console.Out.WriteLine("ERROR: " + m); }
        public static void LogError(object m, Object context) { LogError(m); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 dir) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are cleared by Engine.Reset; Unity saves them to disk
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T def) => values.TryGetValue(key, out object v) && v is T t ? t : def;
        public static int GetInt(string key, int def = 0) => Get(key, def);
        public static float GetFloat(string key, float def = 0) => Get(key, def);
        public static string GetString(string key, string def = "") => Get(key, def);
        public static void SetInt(string key, int v) { values[key] = v; }
        public static void SetFloat(string key, float v) { values[key] = v; }
        public static void SetString(string key, string v) { values[key] = v; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
    }

    public class GUIStyle
    {
        public string name;
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public class GUISkin : Object { }

    public sealed class GUILayoutOption { }

    /// <summary>
    /// Nothing is drawn: labels, buttons and window titles only add their text to shown, which
    /// BeginFrame empties, and a button returns true only when Press named its exact text before
    /// EndFrame; Unity draws controls and reports real clicks.
    /// </summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static List<string> shown = new List<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static GUISkin skinSet, defaultSkin;
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin { get => skinSet ?? (defaultSkin ??= new GUISkin()); set => skinSet = value; }

        public static void Press(string text) { pressed.Add(text); }
        internal static void Show(string text) { if (!string.IsNullOrEmpty(text)) shown.Add(text); }
        internal static bool Clicked(string text) { Show(text); return text != null && pressed.Contains(text); }
        internal static void BeginFrame()
        {
            shown = new List<string>();
            color = Color.white; matrix = Matrix4x4.identity; skinSet = null;
        }
        internal static void EndFrame() { pressed.Clear(); }

        public static void Label(Rect r, string text) { Show(text); }
        public static void Label(Rect r, string text, GUIStyle style) { Show(text); }
        public static bool Button(Rect r, string text) => Clicked(text);
        public static Rect Window(int id, Rect r, WindowFunction f, string title) { Show(title); f(id); return r; }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] o) { GUI.Show(text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Show(text); }
        public static void Label(Texture image, params GUILayoutOption[] o) { }
        public static bool Button(string text, params GUILayoutOption[] o) => GUI.Clicked(text);
        public static void BeginArea(Rect r, string title, GUIStyle style) { GUI.Show(title); }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction f, string title, params GUILayoutOption[] o) => GUI.Window(id, r, f, title);
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
