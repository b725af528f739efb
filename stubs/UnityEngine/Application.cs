// Stand-in for Unity's Application, Screen, Debug, Texture2D, ScreenCapture and the Android bridge
// (AndroidJavaObject/AndroidJavaClass), which only logs its calls and gives the type's default.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>Fixed to Android: on other platforms the payment code pays at once.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "en": return SystemLanguage.English;
                    default:
                        var e = c.EnglishName.Split(' ')[0];
                        return Enum.TryParse(e, out SystemLanguage l) ? l : SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Unless EngineHost sets a value, any non-loopback network interface that is up counts as
        /// a local area network, so ReachableViaCarrierDataNetwork only ever comes from EngineHost,
        /// unlike Unity on a phone using mobile data.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (EngineHost.Reachability.HasValue) return EngineHost.Reachability.Value;
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// Only logged, whereas Unity opens the URL in the browser or app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("[OpenURL] " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed to a 1080 by 1920 portrait screen, where Unity reports the size of the actual
        /// screen or window.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public sealed class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new byte[w * h * 4];
        }

        /// <summary>An empty texture has nothing to encode.</summary>
        public byte[] EncodeToJPG(int quality = 75)
        {
            if (width == 0 || height == 0) return new byte[0];
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
                return ms.ToArray();
            }
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Resize(img.Width, img.Height);
                pixels = img.Data;
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is rendered here, so the capture is a blank screen-sized texture.</summary>
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Log("new", args);
        }

        // An object the Java side hands back: nothing is constructed, so nothing is logged.
        AndroidJavaObject(string className) { this.className = className; }

        void Log(string method, object[] args)
        {
            var a = args == null ? "" : string.Join(", ", args.Select(x => x is string s ? "\"" + s + "\"" : x is AndroidJavaObject o ? o.className : Convert.ToString(x, CultureInfo.InvariantCulture)));
            Engine.Log("[Android] " + className + "." + method + "(" + a + ")");
        }

        T Result<T>()
        {
            // A returned Java object keeps the caller's class name here for the logs, whereas
            // Unity wraps whatever object the Java method returned.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (methodName == "ReadTextFileFromAssets" && typeof(T) == typeof(string)) return (T)(object)ReadAsset((string)args[0]);
            return Answer<T>(methodName);
        }

        /// <summary>
        /// The app's bridge reads a text file from the APK's assets, which Unity packs from
        /// Assets/Plugins/Android/assets: the same folder here; null when the file is missing.
        /// </summary>
        static string ReadAsset(string fileName)
        {
            var path = Path.Combine(EngineHost.ProjectRoot, "Assets", "Plugins", "Android", "assets", fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(); }
        /// <summary>
        /// Does nothing, whereas Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        /// <summary>The Java side's answer to a method, only when the player or a test gave one (EngineHost.AndroidAnswers).</summary>
        T Answer<T>(string methodName)
        {
            object answer;
            if (!EngineHost.AndroidAnswers.TryGetValue(methodName, out answer)) return Result<T>();
            return (T)Convert.ChangeType(answer, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
