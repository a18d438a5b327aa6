// The host: does the engine host's part. Loads the Loading scene, runs frames, and takes the
// user's gaze, trigger, head turns, keys and voice as typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

static partial class Program
{
    /// <summary>
    /// Returns 2 when the storage root is missing and 0 on any normal end; after the setup below,
    /// everything is driven by lines read from standard input.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Player <storage-root> [<video handed in by another app>]");
            return 2;
        }
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        android.os.Environment.externalStorage = Path.GetFullPath(args[0]);
        // An empty second argument counts as no video, leaving filePath null.
        com.miritra.rgbvr.activities.StartActivity.filePath = args.Length > 1 && args[1] != string.Empty ? Path.GetFullPath(args[1]) : null;
        // Without PLAYER_DATA_DIR the data folder is player-data under the working directory; it
        // is created here if absent.
        Application.persistentDataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYER_DATA_DIR") ?? "player-data");
        Directory.CreateDirectory(Application.persistentDataPath);
        com.miritra.rgbvr.UnityCallAndroid.channelId = Environment.GetEnvironmentVariable("PLAYER_CHANNEL_ID") ?? "local";

        // Builders must be registered before LoadScene, which looks the scene up by name; an
        // unknown name throws inside Safe and is printed as an error line.
        Scenes.Register();
        Cardboard.SDK.EnableSettingsButton = true;
        Engine.Safe(() => Engine.LoadScene("Loading"));
        // One frame right away gives the Loading scene's scripts their Start before the first
        // command is read.
        Engine.Frame();

        string line;
        // The loop ends at end of input, on quit, or once a script has called Application.Quit,
        // which is checked before each read.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim())) break;
        }
        return 0;
    }

    /// <summary>Runs one typed command; false ends the program.</summary>
    static bool Run(string line)
    {
        // Splits only at the first space, so the argument may itself hold spaces, as object paths
        // and spoken text do.
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        // Commands that break out of the switch are followed by exactly one frame; net, wait, show
        // and an empty line return without one.
        switch (parts[0])
        {
            case "":
                return true;
            case "look":
                Look(rest);
                break;
            case "click":
                Cardboard.SDK.PressTrigger();
                break;
            case "turn":
                string[] angles = rest.Split(' ');
                // Pitch then yaw in degrees with no roll: turn 10 90 gives Euler(10, 90, 0).
                Cardboard.SDK.headRotation = Quaternion.Euler(float.Parse(angles[0]), float.Parse(angles[1]), 0);
                break;
            case "key":
                Engine.PressKey(rest == "home" ? KeyCode.Home : KeyCode.Escape);
                break;
            case "say":
                Say(rest);
                break;
            case "net":
                Network(rest == "on");
                return true;
            case "wait":
                // Seconds become whole frames of Time.deltaTime: wait 0.5 at 0.02 s runs 25
                // frames, stopping early if the app quits.
                int frames = (int)Math.Round(float.Parse(rest) / Time.deltaTime);
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                return true;
            case "show":
                Show(rest);
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                return true;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>Moves the gaze to the object (and the gaze pointer with it); x is the gaze point's world x.</summary>
    static void Look(string rest)
    {
        if (rest == string.Empty)
        {
            Cardboard.SDK.gazed = null;
            return;
        }
        float x = float.NaN;
        int cut = rest.LastIndexOf(' ');
        // A trailing number is taken as x: look Tile 1.5 gazes at Tile with x 1.5; cut > 0 keeps a
        // one-word argument whole, and a name whose last word parses as a number loses that word.
        if (cut > 0 && float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out x))
            rest = rest.Substring(0, cut);
        else
            x = float.NaN;
        GameObject target = GameObject.Find(rest);
        // Tiles are named after their files' paths: a visible object whose path ends so.
        if (target == null) target = Engine.Objects.FirstOrDefault(go => go.IsVisible() && Engine.PathOf(go).EndsWith(rest));
        // When nothing matches, the gaze is still set, to null, so the old target stops being
        // gazed.
        if (target == null) Console.WriteLine("no object " + rest);
        Cardboard.SDK.gazed = target;
        GameObject pointer = GameObject.Find("GazePointer");
        if (pointer != null && target != null)
        {
            Vector3 p = target.transform.position;
            // The target's position is read now, so the pointer goes where the target stood at
            // this command, with y and z from it and x from the argument when one was given.
            Cardboard.SDK.movePointer = () => pointer.transform.position = new Vector3(float.IsNaN(x) ? p.x : x, p.y, p.z);
        }
    }

    /// <summary>Prints each visible widget on the main camera's layers; with a name, where that object is and how it is turned.</summary>
    static void Show(string name)
    {
        if (name != string.Empty)
        {
            GameObject one = GameObject.Find(name);
            Console.WriteLine(one == null ? "no object " + name : Engine.PathOf(one) + " at " + Xyz(one.transform.position) + " turned " + Xyz(one.transform.eulerAngles));
            return;
        }
        Camera camera = Camera.main;
        foreach (GameObject go in Engine.Objects)
        {
            // Skipped unless visible and on a layer the main camera draws: layer 9 needs bit 512
            // of cullingMask; with no main camera every visible object qualifies.
            if (!go.IsVisible() || (camera != null && (camera.cullingMask & (1 << go.layer)) == 0)) continue;
            StringBuilder sb = new StringBuilder();
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            UITexture texture = go.GetComponent<UITexture>();
            UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
            if (label != null) sb.Append(" label=\"" + label.text + "\"");
            if (text != null) sb.Append(" text=\"" + text.text + "\"");
            if (sprite != null) sb.Append(" sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
            if (texture != null && texture.mainTexture != null) sb.Append(" texture=" + texture.mainTexture.name);
            if (sb.Length > 0) Console.WriteLine(Engine.PathOf(go) + sb);
        }
    }

    /// <summary>
    /// Up to two decimals; a value that rounds to zero takes the third section, so (1.234, -0.001,
    /// 90) prints 1.23 0 90.
    /// </summary>
    static string Xyz(Vector3 v) { return string.Join(" ", new[] { v.x, v.y, v.z }.Select(f => f.ToString("0.##;-0.##;0", CultureInfo.InvariantCulture))); }

    static partial void Say(string text);
    static partial void Network(bool on);
}
