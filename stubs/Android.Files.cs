// Replacement for the app's Android side of the file list (not in the repository): lists a
// folder of the phone's storage (its sub-folders that hold a video, then its video files) and sends the list to the
// file list scene's FileInit object as the JSON array FileSearch.AndroidReturnData reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace com.miritra.rgbvr
{
    public class FileHandlerUnity
    {
        /// <summary>The object that carries FileInit and takes the answer.</summary>
        public const string receiver = "FileInit";

        /// <summary>File endings counted as video (lower case).</summary>
        public static readonly string[] videoExtensions =
        {
            ".mp4", ".m4v", ".mkv", ".avi", ".mov", ".wmv", ".flv", ".3gp", ".webm", ".ts", ".mpg", ".mpeg", ".rm", ".rmvb"
        };

        /// <summary>Lists the folder (null = the storage root) and sends it to AndroidReturnData.</summary>
        public void unitySearch(string path)
        {
            string folder = path == null ? android.os.Environment.getExternalStorageDirectory().getPath() : new java.io.File(path).getPath();
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Func<string, bool> isVideo = f => videoExtensions.Contains(Path.GetExtension(f).ToLowerInvariant());
            if (Directory.Exists(folder))
            {
                // Only folders that hold a video, in them or below: the scripts read the folder from the first entry.
                IEnumerable<string> folders = Directory.GetDirectories(folder)
                    .Where(d => !Path.GetFileName(d).StartsWith(".") && Directory.EnumerateFiles(d, "*", SearchOption.AllDirectories).Any(isVideo))
                    .OrderBy(d => Path.GetFileName(d), StringComparer.OrdinalIgnoreCase);
                IEnumerable<string> videos = Directory.GetFiles(folder)
                    .Where(isVideo)
                    .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase);
                foreach (string d in folders) list.Add(Entry(folder, d, true));
                foreach (string f in videos) list.Add(Entry(folder, f, false));
            }
            com.unity3d.player.UnityPlayer.UnitySendMessage(receiver, "AndroidReturnData", JsonMapper.ToJson(list));
        }

        private static Dictionary<string, string> Entry(string folder, string path, bool isFolder)
        {
            string name = Path.GetFileName(path);
            return new Dictionary<string, string>
            {
                { "isFloder", isFolder ? "true" : "false" },
                // Where the app keeps the thumbnail, less its ".miritra" ending.
                { "thumbnailVideoPath", UnityEngine.Application.persistentDataPath + "/" + name },
                { "fileOrFloderName", name },
                { "fileRootPath", folder },
                { "filePath", path },
            };
        }
    }
}
