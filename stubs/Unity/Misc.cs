// Stands in for the rest of Unity that the scripts call: Debug, Application, Screen, Input, Camera,
// rendering and audio placeholders, CanvasGroup and the script attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);

        public static void LogException(Exception e) =>
            Console.Out.WriteLine("Error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        Unknown
    }

    public static class Application
    {
        public static string identifier => "com.example.drift";
        public static string productName => "Drift";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>From the LANG environment variable, e.g. zh_CN.UTF-8.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG") ? SystemLanguage.ChineseSimplified
                    : lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK") ? SystemLanguage.ChineseTraditional
                    : lang.StartsWith("zh") ? SystemLanguage.Chinese
                    : lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only sets a flag for the host to read; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280, where Unity reports the real window size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    /// <summary>The host sets what is pressed; keys set down read down for the next frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3];
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static void SetKeyDown(KeyCode key) => down.Add(key);
        public static void SetMouseButton(int button, bool isDown) => buttons[button] = isDown;
        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            down.Clear();
            Array.Clear(buttons);
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }

        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera" && g.live)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Ignores pos and the camera's projection: every ray starts at the camera and points along
        /// +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, Vector3.forward);
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture2D mainTexture { get; set; }

        public void SetColor(string propertyName, Color value)
        {
            // Only _Color is stored; Unity's SetColor sets whatever colour property the shader
            // names.
            if (propertyName == "_Color")
                color = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays in real time: isPlaying holds while looping, or for the clip's length after Play.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float end;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing && (loop || Time.unscaledTime < end);

        public void Play()
        {
            playing = clip != null;
            end = Time.unscaledTime + (clip == null ? 0 : clip.length);
        }

        public void Stop() => playing = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(params Type[] types)
        {
            this.types = types;
        }
    }
}
