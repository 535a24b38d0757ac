// Stand-in for the Unity engine: the platform services the scripts read (Application, Screen,
// Input, Time, Debug, WWW, ScreenCapture). There is no device, browser or renderer: what the
// scripts ask of them is recorded for the host to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The app's platform unless the host sets another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SketchCut", "data");
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>URLs asked to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": case "iv": return SystemLanguage.English;
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    case "ru": return SystemLanguage.Russian;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "cs": return SystemLanguage.Czech;
                    case "bg": return SystemLanguage.Bulgarian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "nl": return SystemLanguage.Dutch;
                    case "tr": return SystemLanguage.Turkish;
                    case "he": return SystemLanguage.Hebrew;
                    case "it": return SystemLanguage.Italian;
                    case "pl": return SystemLanguage.Polish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>Host-settable; a portrait phone to start.</summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;

        /// <summary>Turning the device turns the screen: width and height swap when the aspect changes.</summary>
        public static ScreenOrientation orientation
        {
            get { return m_Orientation; }
            set
            {
                m_Orientation = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if (portrait != height > width) { int w = width; width = height; height = w; }
            }
        }
        static ScreenOrientation m_Orientation = ScreenOrientation.Portrait;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        /// <summary>True during the one frame after the host released the key.</summary>
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 30;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class ScreenCapture
    {
        /// <summary>Files asked for; nothing is written, as there is no renderer.</summary>
        public static readonly List<string> requested = new List<string>();
        public static void CaptureScreenshot(string filename) { requested.Add(filename); }
    }

    /// <summary>Reads a local file, given as a file:// URL or a plain path.</summary>
    public class WWW
    {
        readonly byte[] m_Bytes;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            try { m_Bytes = File.ReadAllBytes(path); }
            catch (Exception) { m_Bytes = new byte[0]; }
        }

        public bool isDone { get { return true; } }
        public byte[] bytes { get { return m_Bytes; } }
    }
}
