// Replacement for the app's Android side of the player (not in the repository): the phone's screen
// brightness and media volume, kept by the device, and each video's saved settings, kept in files
// under the persistent data folder.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace com.miritra.rgbvr.filechoose
{
    public class PlayerUtils
    {
        /// <summary>The device's screen brightness (0-255) and media volume (0-maxVolume).</summary>
        public static int brightness = 102, volume = 5, maxVolume = 15;

        public static int getScreenBrightness(object context) { return brightness; }

        public static void setScreenBrightness(object context, int value) { brightness = System.Math.Max(0, System.Math.Min(255, value)); }

        public static int getCurrentSoundValue(object context) { return volume; }

        public static int getMaxSoundValue(object context) { return maxVolume; }

        public static void setSoundValue(object context, int value) { volume = System.Math.Max(0, System.Math.Min(maxVolume, value)); }
    }
}

namespace com.miritra.rgbvr
{
    /// <summary>Per-video records in a JSON file under the persistent data folder.</summary>
    public class VideoSettingsFile
    {
        private readonly string file;

        public VideoSettingsFile(string name) { file = Path.Combine(UnityEngine.Application.persistentDataPath, name); }

        public Dictionary<string, string> Get(string path)
        {
            Dictionary<string, Dictionary<string, string>> all = Read();
            return path != null && all.ContainsKey(path) ? all[path] : null;
        }

        public void Set(string path, Dictionary<string, string> values)
        {
            Dictionary<string, Dictionary<string, string>> all = Read();
            all[path] = values;
            File.WriteAllText(file, JsonMapper.ToJson(all));
        }

        private Dictionary<string, Dictionary<string, string>> Read()
        {
            if (!File.Exists(file)) return new Dictionary<string, Dictionary<string, string>>();
            return JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file));
        }
    }

    /// <summary>A video's layout (movie type) and view mode (scene name).</summary>
    public class SavePlayerModeUtil
    {
        private readonly VideoSettingsFile store = new VideoSettingsFile("player-mode.json");

        public void setPlayerMode(string path, string movieType, string sceneName)
        {
            store.Set(path, new Dictionary<string, string> { { "movieType", movieType }, { "scene", sceneName } });
        }

        /// <summary>The saved layout, or null when none was saved.</summary>
        public string getMovieType(string path)
        {
            Dictionary<string, string> mode = store.Get(path);
            return mode == null || mode["movieType"] == string.Empty ? null : mode["movieType"];
        }

        /// <summary>The saved view mode's scene, or null when none was saved.</summary>
        public string getSceneName(string path)
        {
            Dictionary<string, string> mode = store.Get(path);
            return mode == null ? null : mode["scene"];
        }
    }

    /// <summary>A video's subtitle, screen and cinema switches.</summary>
    public class SaveFunModeUnity
    {
        private readonly VideoSettingsFile store = new VideoSettingsFile("player-fun-mode.json");

        public void setPlayerMode(string path, string normalScreen, string scene, string subtitle)
        {
            store.Set(path, new Dictionary<string, string> { { "subtitle", subtitle }, { "normalScreen", normalScreen }, { "scene", scene } });
        }

        /// <summary>The JSON that VideoPlayerMode reads, or the text "null" when nothing was saved.</summary>
        public string getPlayerFunMode(string path)
        {
            Dictionary<string, string> mode = store.Get(path);
            return mode == null ? "null" : JsonMapper.ToJson(mode);
        }
    }
}
