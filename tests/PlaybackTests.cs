/*
 * Plays videos through Host runs of the player scenes and checks the printed labels and sprites:
 * play type, screen aspect, play and pause, seeking, back and home, the first-run guide and the
 * name label. Shown pulls each label text or sprite name printed for one object path, in print
 * order. The later tests call MediaPlayerCtrlEx, HandlerVideoPlayEvent and InitCardboard directly.
 * They reach private members by reflection and restore the static video size they change.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 8, 9, 18, 19 and 20 through the player scenes, then the rules they rest on.</summary>
public class PlaybackTests
{
    /// <summary>
    /// Object paths as shows print them: the time label, the play/pause button and the guide's
    /// I-know button.
    /// </summary>
    private const string Time = "SliderRoot/UIRootDurationLabel/Container/Label";
    private const string Play = "PlayerCtrlRoot/UIRootPlayVideo/ControlPlayVideoButton";
    private const string IKnow = "UIRootGuidIKnow/ControlIKnowButton";

    /// <summary>What each show printed for the object at this path (label text or sprite name), in order.</summary>
    private static List<string> Shown(string output, string path)
    {
        // Anchored at line start with a space after the path, so only that exact object's lines
        // match, not its children's. A label line gives its text and a sprite line its sprite
        // name.
        return Regex.Matches(output, "^" + Regex.Escape(path) + " (?:label=\"([^\"]*)\"|sprite=(\\S+))", RegexOptions.Multiline)
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
    }

    [Fact]
    public void AVideoPlaysWithThePlayTypeOfItsNameOnScreensSizedToOneEyesAspect()
    {
        // b_LR.mp4 is handed in, so the player opens at once, and its _LR suffix selects the
        // left-right layout.
        string output = new Host("b_LR.mp4").Run("b_LR.mp4", "wait 1", "look Screen", "click", "wait 0.1", "show");
        Assert.Contains("scene Cinema", output);
        // One eye's half of a 1920x1080 left-right frame: 1080 / 960.
        Assert.Contains("Width1920\nHeight1080\n1.125\n", output);
        Assert.Equal(new[] { "left_right_layout1" }, Shown(output, "PlayerCtrlRoot/UIRootChooseLayout/ControlLeftRightLayoutButton"));
        Assert.Equal(new[] { "b_LR.mp4" }, Shown(output, "PlayerCtrlRoot/UIRootVideoNameLabel/Container/Label"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void PlayPauseStopsAndResumesThePosition()
    {
        // A 3.2 s dwell on the button pauses, so two shows 2 s apart print the same time; a second
        // dwell resumes and the time moves on. The paused button shows play_normal, the playing
        // one pause_normal.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click",
            "look " + Play, "wait 3.2", "look CtrlPlane", "show", "wait 2", "show",
            "look " + Play, "wait 3.2", "look CtrlPlane", "wait 2", "show");
        List<string> times = Shown(output, Time);
        Assert.Equal(times[0], times[1]);
        // Zero-padded hh:mm:ss text sorts ordinally in the same order as the times.
        Assert.True(string.CompareOrdinal(times[2], times[1]) > 0, times[2] + " after " + times[1]);
        Assert.Equal(new[] { "play_normal", "play_normal", "pause_normal" }, Shown(output, Play));
    }

    [Fact]
    public void TheSliderPreviewsAndSeeksWhereItIsGazedAndTheTimeLabelAdvances()
    {
        // The slider spans x -2 to 2: x -1 is a quarter of it, a quarter of the device's 10 minutes.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click", "wait 2", "show",
            "look UIRootSlider/ControlPlayerSlider -1", "show", "wait 3.2", "look CtrlPlane", "show");
        Assert.Equal("00:00:02/00:10:00", Shown(output, Time)[0]);
        Assert.Contains("SliderRoot/UIRootVideoSeekLabel/Container/Label label=\"至00:02:30秒\"", output);
        // After the 3.2 s dwell on the slider, playback jumps to the previewed 00:02:30.
        Assert.StartsWith("00:02:30/00:10:00", Shown(output, Time)[2]);
    }

    [Theory]
    [InlineData("look PlayerCtrlRoot/UIRootBackButton/ControlBackButton", "wait 3.2")]
    [InlineData("key escape", "wait 0.1")]
    public void TheBackButtonAndTheBackKeyReturnToTheFileList(string command, string wait)
    {
        // Either way the file list follows the Cinema scene: the dwell on the back button needs
        // 3.2 s, the back key only 0.1 s.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click", command, wait, "wait 1");
        Assert.Contains("scene FileChoose", Host.After(output, "scene Cinema"));
    }

    [Fact]
    public void TheHomeKeyEndsTheProgram()
    {
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "key home", "show");
        Assert.Contains("scene Cinema", output);
        // The program ends in that frame: the show typed after it never runs.
        Assert.DoesNotContain(" sprite=", output);
    }

    [Fact]
    public void TheGuideShowsOnTheFirstPlaybackUntilIKnowIsGazed()
    {
        // The first show prints the guide's I-know button and mask, and after a 3.2 s dwell on
        // I-know they are gone. A trip to 360 mode (scene Around) and back to the default mode
        // reopens Cinema without the guide.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "show", "look " + IKnow, "wait 3.2", "look", "show",
            "look Screen", "click", "look Control360ModeOnButton", "wait 4",
            "look Screen", "click", "look ControlDefaultModeOnButton", "wait 4", "show");
        string first = output.Substring(0, output.IndexOf("scene Around"));
        Assert.Single(Shown(first, IKnow));
        Assert.Single(Shown(first, "UIRootGuidMask"));
        Assert.Contains("scene Cinema", Host.After(output, "scene Around"));
        Assert.Empty(Shown(Host.After(output, "scene Cinema"), IKnow));
    }

    [Fact]
    public void TheHeadsetParameterLabelsAreHiddenInThePlayer()
    {
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click", "wait 0.1", "show");
        Assert.Contains(Play, output);
        Assert.DoesNotContain("ParameterLabel", output);
        Assert.DoesNotContain("ControlTool", output);
    }

    [Fact]
    public void LookingAwayBeforeTheRingFillsCancelsTheButton()
    {
        // Two seconds on the button is short of the dwell, and then the gaze moves away. The video
        // keeps playing and the button keeps its pause sprite.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click",
            "look " + Play, "wait 2", "look CtrlPlane", "wait 2", "show", "wait 1", "show");
        List<string> times = Shown(output, Time);
        Assert.True(string.CompareOrdinal(times[1], times[0]) > 0, times[1] + " after " + times[0]);
        Assert.Equal(new[] { "pause_normal", "pause_normal" }, Shown(output, Play));
    }

    [Fact]
    public void ANewPlayerSceneLoadsTheVideoAgainThoughThePanelWasLeftOpen()
    {
        // Switching to 360 mode loads a new scene, and the 1920 video width is printed again
        // there.
        string output = new Host("a.mp4").Run("a.mp4", "wait 1", "look Screen", "click", "look Control360ModeOnButton", "wait 4");
        Assert.Contains("Width1920", Host.After(output, "scene Around"));
    }

    /// <summary>
    /// Names up to 30 characters show whole, extension included, as with the 30-character
    /// abcdefghijklmnopqrstuvwxyz.mp4. The 37-character name keeps its first 30 characters followed
    /// by "...".
    /// </summary>
    [Theory]
    [InlineData("short.mp4", "short.mp4")]
    [InlineData("abcdefghijklmnopqrstuvwxyz.mp4", "abcdefghijklmnopqrstuvwxyz.mp4")]
    [InlineData("0123456789abcdefghij0123456789_LR.mp4", "0123456789abcdefghij0123456789...")]
    public void TheNameLabelCutsANameLongerThan30Characters(string file, string label)
    {
        string output = new Host(file).Run(file, "wait 1", "look Screen", "click", "wait 0.1", "show");
        Assert.Equal(new[] { label }, Shown(output, "PlayerCtrlRoot/UIRootVideoNameLabel/Container/Label"));
    }

    /// <summary>
    /// Cutting sets the static playType from the file name's marker. _LR, _lr and .3dh give 0, _rl
    /// gives 1, _TB and .3dv give 2, and _BT gives 3. Mixed-case _Lr, no marker, or a marker only
    /// in a folder name all give 4.
    /// </summary>
    [Theory]
    [InlineData("/v/a.mp4", 4)]
    [InlineData("/v/b_LR.mp4", 0)]
    [InlineData("/v/b_lr", 0)]
    [InlineData("/v/clip.3dh.mkv", 0)]
    [InlineData("/v/b_Lr.mp4", 4)]
    [InlineData("/v/b_rl.mp4", 1)]
    [InlineData("/v/c_TB.mp4", 2)]
    [InlineData("/v/c.3dv.mp4", 2)]
    [InlineData("/v/c_BT.mp4", 3)]
    [InlineData("/v/LR.dir/c.mp4", 4)]
    public void ThePlayTypeComesFromTheFileNamesSuffix(string path, int playType)
    {
        new MediaPlayerCtrlEx().Cutting(path);
        Assert.Equal(playType, MediaPlayerCtrlEx.playType);
    }

    /// <summary>A player on a left and a right screen (their own resize targets), started.</summary>
    private static MediaPlayerCtrlEx Player()
    {
        // Each screen object is both its eye's material target and its resize target, starting at
        // scale (1.6, 1, 1). The private Start is invoked by reflection, as Unity would call it.
        GameObject l = new GameObject("L"), r = new GameObject("R");
        l.AddComponent<Renderer>();
        r.AddComponent<Renderer>();
        l.transform.localScale = r.transform.localScale = new Vector3(1.6f, 1, 1);
        MediaPlayerCtrlEx p = new GameObject("P").AddComponent<MediaPlayerCtrlEx>();
        p.m_LeftTargetMaterial = p.m_objResizeL = l;
        p.m_RightTargetMaterial = p.m_objResizeR = r;
        typeof(MediaPlayerCtrlEx).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p, null);
        return p;
    }

    private static void Gone(MediaPlayerCtrlEx p)
    {
        Object.Destroy(p.m_LeftTargetMaterial);
        Object.Destroy(p.m_RightTargetMaterial);
        Object.Destroy(p.gameObject);
    }

    /// <summary>
    /// Texture offset and scale per eye on _MainTex, in UV units from the bottom left. Left-right
    /// (0) gives the left eye u 0-0.5 and the right eye u 0.5-1, and right-left (1) swaps them.
    /// Top-bottom (2) gives the left eye v 0.5-1 (the top half), bottom-top (3) gives it the bottom
    /// half, and 4 gives both eyes the whole frame.
    /// </summary>
    [Theory]
    [InlineData(0, 0f, 0f, .5f, 1f, .5f, 0f, .5f, 1f)]
    [InlineData(1, .5f, 0f, .5f, 1f, 0f, 0f, .5f, 1f)]
    [InlineData(2, 0f, .5f, 1f, .5f, 0f, 0f, 1f, .5f)]
    [InlineData(3, 0f, 0f, 1f, .5f, 0f, .5f, 1f, .5f)]
    [InlineData(4, 0f, 0f, 1f, 1f, 0f, 0f, 1f, 1f)]
    public void EachPlayTypeGivesEachEyeItsHalfOfTheFrame(int type, float lox, float loy, float lsx, float lsy, float rox, float roy, float rsx, float rsy)
    {
        MediaPlayerCtrlEx p = new MediaPlayerCtrlEx();
        p.m_LeftTargetMaterial = new GameObject("L");
        p.m_RightTargetMaterial = new GameObject("R");
        Material left = p.m_LeftTargetMaterial.AddComponent<Renderer>().material, right = p.m_RightTargetMaterial.AddComponent<Renderer>().material;
        p.setPlayType(type);
        p.updateSplitScreen();
        Assert.False(p.playTypeDirty);
        float[] actual =
        {
            left.GetTextureOffset("_MainTex").x, left.GetTextureOffset("_MainTex").y, left.GetTextureScale("_MainTex").x, left.GetTextureScale("_MainTex").y,
            right.GetTextureOffset("_MainTex").x, right.GetTextureOffset("_MainTex").y, right.GetTextureScale("_MainTex").x, right.GetTextureScale("_MainTex").y,
        };
        Assert.Equal(new[] { lox, loy, lsx, lsy, rox, roy, rsx, rsy }, actual);
        Object.Destroy(p.m_LeftTargetMaterial);
        Object.Destroy(p.m_RightTargetMaterial);
    }

    /// <summary>
    /// One eye's width over height is set against the screens' 1.6 to 1. v.mp4 at 1920x1080 (1.78)
    /// is wider, so x stays 1.6 and z is 1.6 x 1080/1920 = 0.9. _TB halves the height, giving 0.45.
    /// _LR halves the width: 960/1080 = 0.8889 is narrower, so z stays 1 and x takes that ratio.
    /// </summary>
    [Theory]
    // Wide eye images keep the screen's width and take a lower depth (z).
    [InlineData("v.mp4", 1920, 1080, 1.6f, 0.9f)]
    [InlineData("v_TB.mp4", 1920, 1080, 1.6f, 0.45f)]
    // Tall ones keep the depth and take a narrower width (x).
    [InlineData("v_LR.mp4", 1920, 1080, 0.8889f, 1f)]
    [InlineData("v.mp4", 1080, 1920, 0.5625f, 1f)]
    public void TheScreensTakeTheVideosAspect(string name, int width, int height, float x, float z)
    {
        int w = MediaPlayerCtrl.videoWidth, h = MediaPlayerCtrl.videoHeight;
        // The case's name ends the path, so its suffix, which changes the expected size for _TB
        // and _LR, is at the end; the file itself is empty.
        string file = Path.Combine(Path.GetTempPath(), "player-test-" + System.Guid.NewGuid().ToString("N") + name);
        File.WriteAllText(file, string.Empty);
        MediaPlayerCtrlEx p = Player();
        try
        {
            // The video size is static, and the finally block restores the earlier values for
            // other tests.
            MediaPlayerCtrl.videoWidth = width;
            MediaPlayerCtrl.videoHeight = height;
            MediaPlayerCtrlEx.noChange = false;
            p.Load(file);
            p.Resize();
            foreach (GameObject screen in new[] { p.m_objResizeL, p.m_objResizeR })
            {
                Assert.Equal(x, screen.transform.localScale.x, 3);
                Assert.Equal(1f, screen.transform.localScale.y, 3);
                Assert.Equal(z, screen.transform.localScale.z, 3);
            }
            // Reset goes back to the scale the screens started with.
            p.Reset();
            Assert.Equal(new Vector3(1.6f, 1, 1), p.m_objResizeL.transform.localScale);
        }
        finally
        {
            MediaPlayerCtrl.videoWidth = w;
            MediaPlayerCtrl.videoHeight = h;
            Gone(p);
            File.Delete(file);
        }
    }

    /// <summary>
    /// Milliseconds are truncated to whole seconds, so 59999 gives 00:00:59, and hours are not
    /// capped, so 360000000 ms is 100 hours. Worked case: 3725000 ms = 3600 s + 125 s = 01:02:05.
    /// </summary>
    [Theory]
    [InlineData(0, "00:00:00")]
    [InlineData(59999, "00:00:59")]
    [InlineData(60000, "00:01:00")]
    [InlineData(610000, "00:10:10")]
    [InlineData(3599999, "00:59:59")]
    [InlineData(3600000, "01:00:00")]
    [InlineData(3725000, "01:02:05")]
    [InlineData(36610000, "10:10:10")]
    [InlineData(360000000, "100:00:00")]
    public void TheTimeLabelCarriesSecondsIntoMinutesAndMinutesIntoHours(int ms, string text)
    {
        MethodInfo format = typeof(HandlerVideoPlayEvent).GetMethod("millSecondToHourMinuteSecond", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(text, format.Invoke(new HandlerVideoPlayEvent(), new object[] { ms }));
    }

    [Theory]
    // A slider at x 1, its collider 2 wide scaled by 2: it spans -1 to 3.
    [InlineData(-1f, 0f)]
    [InlineData(0f, 0.25f)]
    [InlineData(3f, 1f)]
    [InlineData(4f, 1.25f)]
    public void TheSliderPercentIsWhereThePointerIsAcrossTheCollidersWorldWidth(float pointer, float percent)
    {
        // The camera is tagged MainCamera so Camera.main finds it, and its StereoController's Head
        // is a CardboardHead.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" }, head = new GameObject("Head");
        GameObject slider = new GameObject("ControlPlayerSlider"), gaze = new GameObject("GazePointer");
        try
        {
            camera.AddComponent<Camera>();
            camera.AddComponent<StereoController>().Head = head.AddComponent<CardboardHead>();
            slider.transform.position = new Vector3(1, -1.5f, 5);
            slider.transform.localScale = new Vector3(2, 1, 1);
            slider.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 0.1f);
            gaze.transform.position = new Vector3(pointer, -1.5f, 5);
            // gazePoint is a private static field, and it is set to the pointer object before the
            // handler is added.
            typeof(HandlerVideoPlayEvent).GetField("gazePoint", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, gaze);
            HandlerVideoPlayEvent handler = slider.AddComponent<HandlerVideoPlayEvent>();
            MethodInfo percentOf = typeof(HandlerVideoPlayEvent).GetMethod("getSliderPercent", BindingFlags.Instance | BindingFlags.NonPublic);
            // percent = (pointer - left edge) / world width. Pointer 0 gives (0 - -1) / 4 = 0.25,
            // and pointer 4, past the right edge, gives 1.25, so the result is not clamped.
            Assert.Equal(percent, (float)percentOf.Invoke(handler, null), 4);
        }
        finally
        {
            foreach (GameObject go in new[] { camera, head, slider, gaze }) Object.Destroy(go);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheHeadsetSetupShowsTheParameterLabelsOnlyInControlModeAndTurnsTheSettingsButtonOff(bool controlMode)
    {
        // The six parameter labels sit under ParameterLabel/Container and, with ControlTool, are
        // active only in control mode. Either way the Cardboard settings button ends up off.
        string[] names = { "Mode", "CameraDistance", "CameraHeight", "CameraScreen", "ScreenDistance", "ScreenVertical" };
        GameObject container = new GameObject("Container"), root = new GameObject("ParameterLabel"), tool = new GameObject("ControlTool");
        container.transform.parent = root.transform;
        List<GameObject> shown = names.Select(n => new GameObject(n)).ToList();
        foreach (GameObject label in shown) label.transform.parent = container.transform;
        shown.Add(tool);
        GameObject main = new GameObject("CardboardMain");
        try
        {
            Cardboard.SDK.EnableSettingsButton = true;
            // Inactive until the field is set, as the editor sets it before the object wakes.
            main.SetActive(false);
            main.AddComponent<InitCardboard>().controlMode = controlMode;
            main.SetActive(true);
            Assert.All(shown, go => Assert.Equal(controlMode, go.activeSelf));
            Assert.False(Cardboard.SDK.EnableSettingsButton);
        }
        finally
        {
            // Destroying root also removes Container and the labels under it.
            foreach (GameObject go in new[] { root, tool, main }) Object.Destroy(go);
        }
    }
}
