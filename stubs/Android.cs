// Replacement for the app's Android (Java) side, which is not in the repository: each class stands
// under its Java name, with the members the scripts call. The host sets what a phone would know
// (the storage root, the video another app handed in, the channel id).
using System.Globalization;

namespace android.os
{
    public class Environment
    {
        /// <summary>The storage root (the start's first argument).</summary>
        public static string externalStorage = "/";

        public static java.io.File getExternalStorageDirectory() { return new java.io.File(externalStorage); }
    }
}

namespace java.io
{
    public class File
    {
        private readonly string path;
        /// <summary>Like Java's File, drops trailing separators.</summary>
        public File(string path) { this.path = path.Length > 1 ? path.TrimEnd('/') : path; }
        public string getPath() { return path; }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();

        /// <summary>Delivers a message to the scripts of the named object, like the engine on the main thread in the next frame.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            UnityEngine.Engine.Post(() =>
            {
                UnityEngine.GameObject go = UnityEngine.GameObject.Find(gameObjectName);
                if (go != null) go.SendMessage(methodName, message);
            });
        }
    }
}

namespace com.miritra.rgbvr.activities
{
    public class StartActivity
    {
        /// <summary>The video another app handed in (the start's second argument), or null.</summary>
        public static string filePath;

        public static string getFilePath() { return filePath; }

        public static string setFilePath()
        {
            filePath = null;
            return filePath;
        }
    }
}

namespace com.miritra.rgbvr
{
    public partial class UnityCallAndroid
    {
        /// <summary>The distribution channel (a setting).</summary>
        public static string channelId = "local";

        /// <summary>The UI language the app ships texts for: "zh" for Chinese, "en" for any other.</summary>
        public string getLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? "zh" : "en";
        }

        public string getChannelId() { return channelId; }
    }
}
