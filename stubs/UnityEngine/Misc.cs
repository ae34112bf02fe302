// Stand-in for the engine's editor attributes, debug drawing (Gizmos, GUI: nothing is drawn), the
// movie player, asset bundles and the Android bridge. The bridge answers as a device that has none
// of the asked Java classes: objects are returned, values are defaults, but for Build.VERSION.SDK_INT,
// which comes from the setting GAME_ANDROID_SDK (default 22).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] m_Types;

        public RequireComponent(params Type[] requiredComponents) { m_Types = requiredComponents; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix;

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public bool stretchHeight;
    }

    public static class GUI
    {
        public static Color contentColor = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        /// <summary>
        /// This always returns false, so no button ever counts as clicked. Unity returns true on
        /// the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class Handheld
    {
        /// <summary>No movie is played here; the call is logged.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("[Handheld] movie " + path);
            return false;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the host machine name. Unity gives an identifier derived from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName != "SDK_INT") return Default<T>();
            string sdk = Environment.GetEnvironmentVariable("GAME_ANDROID_SDK");
            // Any field named SDK_INT gets this number, whatever class is asked. A
            // GAME_ANDROID_SDK setting that is not an integer makes int.Parse throw here.
            return (T)(object)(string.IsNullOrEmpty(sdk) ? 22 : int.Parse(sdk));
        }
        public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }

        internal static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    // Named only in using lines.
    internal static class Namespace
    {
    }
}

namespace UnityEngine.Assertions
{
    // Named only in using lines.
    internal static class Namespace
    {
    }
}
