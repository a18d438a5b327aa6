/*
 * Scripts a Host run of the FileChoose scene and checks the text each "show" prints: tile names,
 * the path label, arrows, back and home buttons and thumbnails, and dwell gazes that turn pages
 * and open folders or videos. Open, Dwell and Steps build command lists. Run pins the UI language
 * through LC_ALL. Names, PathLabel and Controls read one show's printout. Splitting a run's output
 * at each "\nUIRootCursor/CursorBg" line gives one chunk per show, with index 0 holding what came
 * before the first show. The last tests build tiles directly with createListObject and probe
 * TextStringUtil's text lookup.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2-5 (file list, pages, folders, play) through the FileChoose scene, and the rules they rest on.</summary>
public class FileListTests
{
    /// <summary>
    /// Eleven root videos plus folder sub, which holds two videos and a text file. The root lists
    /// 12 tiles: sub and v01-v07 on page one, v08-v11 on page two.
    /// </summary>
    private static readonly string[] Eleven = Enumerable.Range(1, 11).Select(i => "v" + i.ToString("00") + ".mp4")
        .Concat(new[] { "sub/x1.mp4", "sub/x2.mkv", "sub/notes.txt" }).ToArray();

    /// <summary>Gazes the tile, then dwells on its open button until the action ran and the page settled.</summary>
    private static string[] Open(string tile)
    {
        // The first look reveals the tile's open button. The 3.1 s wait outlasts the dwell, which
        // fires after more than 2 s but no later than 3.2 s of steady gaze (see
        // LookingAwayCancelsTheDwell). The 0.5 s wait lets the page settle.
        return new[] { "look " + tile, "look " + tile + "/MovieItemOpenRoot/MovieItemOpen", "wait 3.1", "wait 0.5" };
    }

    private static string[] Dwell(string control) { return new[] { "look " + control, "wait 3.1", "wait 0.5" }; }

    /// <summary>
    /// Flattens single commands and the arrays from Open and Dwell into one list; an argument that
    /// is neither a string nor a string array throws InvalidCastException.
    /// </summary>
    private static string[] Steps(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    /// <summary>Runs with the given UI language (the phone's language, read by getLanguage).</summary>
    private static string Run(Host host, string language, params string[] commands)
    {
        // LC_ALL is process-wide, so it is restored in finally even if the run throws; when it was
        // unset, old is null and setting null removes it again.
        string old = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", language + ".UTF-8");
        try { return host.Run(null, commands); }
        finally { Environment.SetEnvironmentVariable("LC_ALL", old); }
    }

    /// <summary>The visible tiles' name labels, in order.</summary>
    private static string[] Names(string shown)
    {
        return Regex.Matches(shown, "/MovieItem/MovieName label=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
    }

    private static string PathLabel(string shown)
    {
        return Regex.Match(shown, "FilePathLabel label=\"([^\"]*)\"").Groups[1].Value;
    }

    /// <summary>Which of left, right, back, home show.</summary>
    private static string Controls(string shown)
    {
        // The leading newline and trailing space match a whole object line such as
        // "ControlRightButton sprite=", not a child path. The result always follows
        // Left,Right,Back,Home order and is empty when none show.
        return string.Join(",", new[] { "Left", "Right", "Back", "Home" }.Where(c => shown.Contains("\nControl" + c + "Button ")));
    }

    /// <summary>
    /// shown[1] follows the 1 s wait, shown[2] a gaze on v02, and shown[3] 0.1 s of gazing at
    /// nothing. A .miritra file in host.Data named after a video becomes that video's thumbnail;
    /// the others get the default.
    /// </summary>
    [Fact]
    public void TheStorageRootIsListedEightTilesAPageWithThumbnails()
    {
        Host host = new Host(Eleven);
        File.WriteAllText(Path.Combine(host.Data, "v01.mp4.miritra"), "image");
        string output = Run(host, "en_US", "wait 1", "show", "look v02.mp4", "show", "look", "wait 0.1", "show");
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.DoesNotContain("error", output);
        Assert.Equal(new[] { "sub", "v01", "v02", "v03", "v04", "v05", "v06", "v07" }, Names(shown[1]));
        Assert.Equal("Local videos", PathLabel(shown[1]));
        Assert.Equal("Right", Controls(shown[1]));
        Assert.DoesNotContain("Loading sprite", shown[1]);
        Assert.Contains("v01.mp4/MovieItem/MovieThumbnail texture=" + host.Data + "/v01.mp4.miritra", shown[1]);
        Assert.Contains("v02.mp4.miritra texture=default", shown[1]);
        // Looking at a tile reveals its open button; looking away hides it.
        Assert.DoesNotContain("ItemOpenNormal", shown[1]);
        Assert.Contains("v02.mp4/MovieItemOpenRoot/MovieItemOpen/ItemOpenNormal sprite=file_open_normal_english", shown[2]);
        Assert.DoesNotContain("ItemOpenNormal", shown[3]);
    }

    /// <summary>
    /// Action steps write each thumbnail after the list is drawn. By 0.1 s later that tile's
    /// texture is no longer default, one tile per step, until none is left.
    /// </summary>
    [Fact]
    public void ThumbnailsThatAppearAfterTheListWasDrawnAreSwappedIn()
    {
        Host host = new Host("a.mp4", "c_TB.mp4");
        Func<string, Action> write = name => () => File.WriteAllText(Path.Combine(host.Data, name + ".miritra"), "image");
        string output = host.Run(null, "wait 1", "show", write("a.mp4"), "wait 0.1", "show", write("c_TB.mp4"), "wait 0.1", "show");
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.DoesNotContain("error:", output);
        Assert.Equal(2, Regex.Matches(shown[1], "miritra texture=default").Count);
        Assert.Contains("a.mp4.miritra texture=\n", shown[2]);
        Assert.Contains("c_TB.mp4.miritra texture=default", shown[2]);
        Assert.DoesNotContain("texture=default", shown[3]);
    }

    [Fact]
    public void TheArrowsTurnToTheNextAndPreviousPage()
    {
        Host host = new Host(Eleven);
        string output = Run(host, "en_US", Steps("wait 1", Dwell("ControlRightButton"), "show", Dwell("ControlLeftButton"), "show"));
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.DoesNotContain("error", output);
        Assert.Equal(new[] { "v08", "v09", "v10", "v11" }, Names(shown[1]));
        Assert.Equal("Left", Controls(shown[1]));
        Assert.Equal(new[] { "sub", "v01", "v02", "v03", "v04", "v05", "v06", "v07" }, Names(shown[2]));
        Assert.Equal("Right", Controls(shown[2]));
    }

    /// <summary>
    /// Sub's two videos fit on one page, so back and home replace the arrows. Back from sub, and
    /// home after reopening it, both land on the root's first page.
    /// </summary>
    [Fact]
    public void AFolderTileOpensTheFolderBackAndHomeReturnToTheRoot()
    {
        Host host = new Host(Eleven);
        string output = Run(host, "en_US", Steps("wait 1", Open("sub"), "show",
            Dwell("ControlBackButton"), "show", Open("sub"), Dwell("ControlHomeButton"), "show"));
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.DoesNotContain("error", output);
        Assert.Equal(new[] { "x1", "x2" }, Names(shown[1]));
        Assert.Equal("Local videos/sub", PathLabel(shown[1]));
        Assert.Equal("Back,Home", Controls(shown[1]));
        foreach (string root in new[] { shown[2], shown[3] })
        {
            Assert.Equal("sub", Names(root)[0]);
            Assert.Equal("Local videos", PathLabel(root));
            Assert.Equal("Right", Controls(root));
        }
    }

    [Fact]
    public void AVideoTileOpensThePlayerInItsSavedViewMode()
    {
        Host host = new Host("plain.mp4", "saved.mp4");
        File.WriteAllText(Path.Combine(host.Data, "player-mode.json"),
            "{\"" + Path.Combine(host.Root, "saved.mp4") + "\":{\"movieType\":\"leftRight\",\"scene\":\"Around\"}}");
        Assert.Contains("scene Cinema", Run(host, "en_US", Steps("wait 1", Open("plain.mp4"))));
        string saved = Run(host, "en_US", Steps("wait 1", Open("saved.mp4")));
        Assert.Contains("scene Around", saved);
        Assert.DoesNotContain("scene Cinema", saved);
    }

    /// <summary>
    /// Nine folders leave f9 alone on page two. After opening f9 from there, back shows page one,
    /// which ends at f8.
    /// </summary>
    [Fact]
    public void AFolderOpensOnItsFirstPageAndBackReturnsToTheFirstPage()
    {
        Host host = new Host(Enumerable.Range(1, 9).Select(i => "f" + i + "/x.mp4").ToArray());
        string output = Run(host, "en_US", Steps("wait 1", Dwell("ControlRightButton"), Open("f9"), "show", Dwell("ControlBackButton"), "show"));
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.Equal(new[] { "x" }, Names(shown[1]));
        Assert.Equal("f8", Names(shown[2]).Last());
    }

    /// <summary>
    /// Pages are videos / 8 rounded up, so 17 gives three and page two has both arrows. With 8, the
    /// dwell on the absent right arrow changes nothing.
    /// </summary>
    [Theory]
    [InlineData(8, "", "")]             // the only page: no arrows
    [InlineData(16, "Right", "Left")]   // 16 make two pages: the second is the last
    [InlineData(17, "Right", "Left,Right")] // 17 round up to three pages
    public void ThePageCountRoundsUpAndTheArrowsFollowThePage(int videos, string first, string second)
    {
        Host host = new Host(Enumerable.Range(1, videos).Select(i => "v" + i.ToString("00") + ".mp4").ToArray());
        string output = Run(host, "en_US", Steps("wait 1", "show", Dwell("ControlRightButton"), "show"));
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.Equal(first, Controls(shown[1]));
        Assert.Equal(second, Controls(shown[2]));
    }

    /// <summary>
    /// Gazes do not add up across a look away. After two 2 s gazes page one still ends at v07, and
    /// 1.2 s more on the second gaze (3.2 s in all) turns to page two.
    /// </summary>
    [Fact]
    public void LookingAwayCancelsTheDwell()
    {
        Host host = new Host(Eleven);
        string output = Run(host, "en_US", "wait 1", "look ControlRightButton", "wait 2", "look", "look ControlRightButton",
            "wait 2", "show", "wait 1.2", "show");
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.Equal("v07", Names(shown[1]).Last());
        Assert.Equal("v11", Names(shown[2]).Last());
    }

    /// <summary>
    /// abcdefghijklmno is cut to its first ten characters with no ellipsis, and only the last
    /// extension is dropped from short.name.mp4. folder comes first although it sorts after
    /// abcdefghij, so folders precede videos.
    /// </summary>
    [Fact]
    public void LongNamesAreCutAndShortOnesLoseTheirEnding()
    {
        Host host = new Host("abcdefghijklmno.mp4", "short.name.mp4", "folder/x.mp4");
        Assert.Equal(new[] { "folder", "abcdefghij", "short.name" }, Names(Run(host, "en_US", "wait 1", "show")));
    }

    /// <summary>
    /// deep holds its video two levels down and is still listed; the empty folder and the text-only
    /// one are not.
    /// </summary>
    [Fact]
    public void OnlyFoldersThatHoldAVideoInThemOrBelowAreListed()
    {
        Host host = new Host("empty/", "notes/a.txt", "deep/inner/x.mp4", "v.mp4");
        Assert.Equal(new[] { "deep", "v" }, Names(Run(host, "en_US", "wait 1", "show")));
    }

    /// <summary>
    /// One level keeps the whole 22-character folder name. With two levels, each name is cut to
    /// eight characters plus "...", and the root text follows zh_CN.
    /// </summary>
    [Fact]
    public void ThePathLabelIsLocalizedAndLongPathsAreShortened()
    {
        Host host = new Host("a-long-folder-name-one/second-long-folder/x.mp4");
        string output = Run(host, "zh_CN", Steps("wait 1", Open("a-long-folder-name-one"), "show",
            Open("second-long-folder"), "show"));
        string[] shown = Regex.Split(output, "\nUIRootCursor/CursorBg");
        Assert.Equal("本地视频/a-long-folder-name-one", PathLabel(shown[1]));
        Assert.Equal("本地视频/a-long-f.../second-l...", PathLabel(shown[2]));
        // Any other UI language gets the English texts.
        Assert.Equal("Local videos", PathLabel(Run(host, "de_DE", "wait 1", "show")));
    }

    /// <summary>
    /// Skips Host. A MovieItem prefab with the children that tiles show in printouts is registered
    /// with Engine, and ten VideoDB entries, the first a folder, go to createListObject.
    /// </summary>
    [Fact]
    public void TilesFillTheTopRowThenTheBottomRowOfEachPage()
    {
        GameObject cursor = Make("UIRootCursor/CursorBg", null);
        GameObject movies = new GameObject("Movies");
        GameObject prefab = new GameObject("MovieItem");
        foreach (string part in new[] { "FolderBG", "FileBG", "MovieName", "ChooseSprite", "MovieThumbnail" })
            Make("MovieItem/" + part, prefab.transform);
        foreach (string part in new[] { "ItemOpenNormal", "ItemOpenEnter" })
            Make("MovieItemOpenRoot/MovieItemOpen/" + part, prefab.transform);
        Engine.RegisterPrefab("MovieItem", prefab);
        ArrayList videos = new ArrayList();
        for (int i = 0; i < 10; i++)
            videos.Add(new VideoDB { IsFloder = i == 0 ? "true" : "false", FileOrFloderName = "n" + i, FileRootPath = "/r", FilePath = "/r/n" + i, ThumbnailVideoPath = "t" });
        try
        {
            FileChooseUtil.createListObject(videos);
            // Rounding to two decimals lets 0.72 and 0.75 compare exactly.
            float[] rows = FileChooseUtil.gameObjectsAll.Cast<GameObject>().Select(t => (float)Math.Round(t.transform.position.y, 2)).ToArray();
            // Tiles 1-4 and 9-10 on top, 5-8 below; a folder sits 0.03 lower.
            Assert.Equal(new[] { 0.72f, 0.75f, 0.75f, 0.75f, -0.75f, -0.75f, -0.75f, -0.75f, 0.75f, 0.75f }, rows);
            // A tile's page tween runs only the last turn's finish, not every earlier turn's.
            for (int i = 0; i < 4; i++) FileChooseUtil.gameObjectsArrow.Add(new GameObject("arrow" + i));
            FileChooseUtil.showHidePage(1, 0);
            FileChooseUtil.showHidePage(0, 1);
            Assert.All(FileChooseUtil.gameObjectsAll.Cast<GameObject>(), t => Assert.Single(t.GetComponent<TweenPosition>().onFinished));
        }
        finally
        {
            // The static lists outlive the test, so the arrows are also cleared from
            // gameObjectsArrow. Destroying UIRootCursor takes CursorBg, its child, with it.
            foreach (GameObject a in FileChooseUtil.gameObjectsArrow) UnityEngine.Object.Destroy(a);
            FileChooseUtil.gameObjectsArrow.Clear();
            foreach (GameObject t in FileChooseUtil.gameObjectsAll) UnityEngine.Object.Destroy(t);
            UnityEngine.Object.Destroy(movies);
            UnityEngine.Object.Destroy(cursor.transform.parent.gameObject);
        }
    }

    [Fact]
    public void AnUnknownTextKeyGivesTheNotFoundText()
    {
        // Global.SystemLanguage is static, so each text test sets it first. An unknown key yields
        // this fixed not-found text.
        Global.SystemLanguage = "en";
        Assert.Equal("Local videos", TextStringUtil.getString("local_video"));
        Assert.Equal("not android res values strings.xml", TextStringUtil.getString("no_such_key"));
    }

    [Fact]
    public void TheTextsAreReadPastCommentsAndInThePhonesLanguageWhenNoneIsSet()
    {
        // The strings file for language xx goes under Resources beside the test binaries, with an
        // XML comment ahead of its one string.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "strings-xx.xml"),
            "<resources><!-- file list --><string name=\"local_video\">Local</string></resources>");
        Global.SystemLanguage = "xx";
        Assert.Equal("Local", TextStringUtil.getString("local_video"));
        // With no language set the lookup still succeeds, and it leaves SystemLanguage equal to
        // what getLanguage returns.
        Global.SystemLanguage = null;
        Assert.NotEqual("not android res values strings.xml", TextStringUtil.getString("local_video"));
        Assert.Equal(TextStringUtil.getLanguage(), Global.SystemLanguage);
    }

    /// <summary>Every key a script asks for is in both languages' texts.</summary>
    [Theory]
    [InlineData("zh")]
    [InlineData("en")]
    public void EveryKeyTheScriptsAskForIsInTheTexts(string language)
    {
        // Climbs from the test binaries to the folder holding src/TextStringUtil.cs. If no folder
        // holds it, GetDirectoryName ends at null and Path.Combine throws.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "TextStringUtil.cs"))) dir = Path.GetDirectoryName(dir);
        // Only literal getString("...") keys are gathered, each once; keys built at run time go
        // unchecked.
        string[] keys = Directory.GetFiles(Path.Combine(dir, "src"), "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "getString\\(\"([^\"]+)\"\\)").Select(m => m.Groups[1].Value))
            .Distinct().ToArray();
        Global.SystemLanguage = language;
        // Proves the scan found the sources, so an empty key list cannot pass the next check.
        Assert.Contains("local_video", keys);
        Assert.DoesNotContain(keys, k => TextStringUtil.getString(k) == "not android res values strings.xml");
    }

    /// <summary>
    /// Creates each object along a slash path under parent, reusing a child of the same name, so
    /// parts of one prefab share MovieItem and MovieItemOpenRoot. Only the last object gets a
    /// component: UILabel when its name ends in Name, UITexture for MovieThumbnail, and UISprite
    /// otherwise. A null parent makes the first segment a new root.
    /// </summary>
    private static GameObject Make(string path, Transform parent)
    {
        GameObject go = null;
        foreach (string name in path.Split('/'))
        {
            Transform found = parent == null ? null : parent.FindChild(name);
            go = found != null ? found.gameObject : new GameObject(name);
            go.transform.parent = parent;
            parent = go.transform;
        }
        if (go.name.EndsWith("Name")) go.AddComponent<UILabel>();
        else if (go.name == "MovieThumbnail") go.AddComponent<UITexture>();
        else go.AddComponent<UISprite>();
        return go;
    }
}
