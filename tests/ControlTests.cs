/*
 * Drives the video player through its scenes by handing a command script to a Host and checking
 * the text it prints. Clip builds a host holding the left-right video and its subtitles. Run puts
 * the Panel steps first, so every script starts with the control panel showing over the Cinema
 * screen. Each test places a "#name" marker before a "show", and At cuts out the snapshot that
 * follows that marker. Sprite, Fill, Filled and Shown then read button sprites, the cursor ring's
 * fill and level counts from that snapshot one line at a time, and every test also requires that
 * the output never mentions "error".
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 7 and 10-17: the player controls, through the player scenes with a handed-in video.</summary>
public class ControlTests
{
    /// <summary>
    /// The second cue has two text lines, and the third runs from 6 s to 30 s, so it is still
    /// current long after the other cues end.
    /// </summary>
    const string Srt = "1\n00:00:01,000 --> 00:00:02,400\nHello there\n\n2\n00:00:04,000 --> 00:00:05,000\nSecond cue\nline two\n\n"
        + "3\n00:00:06,000 --> 00:00:30,000\nThird\n";
    /// <summary>One fill of the dwell ring (150 fixed steps) and a little more.</summary>
    const string Dwell = "wait 3.1";
    /// <summary>The Loading scene hands the video to Cinema; then a click on the screen shows the panel.</summary>
    static readonly string[] Panel = { "wait 0.5", "look Screen", "click" };

    /// <summary>
    /// Stores the subtitle text under the video's base name with .srt. A test can pass its own cue
    /// list instead of Srt.
    /// </summary>
    static Host Clip(string srt = Srt)
    {
        Host host = new Host("clip_LR.mp4");
        host.Put("clip_LR.srt", srt);
        return host;
    }

    /// <summary>
    /// The Panel steps run before the given commands, so the first command already finds the panel
    /// shown.
    /// </summary>
    static string Run(Host host, params string[] commands) { return host.Run("clip_LR.mp4", Panel.Concat(commands).ToArray()); }

    /// <summary>What `show` printed after the marker (an unknown command echoes itself) up to the next marker.</summary>
    static string At(string output, string marker)
    {
        // The trailing "\n" makes the whole echoed line match, so a marker never matches another
        // marker that merely starts with the same text.
        string rest = Host.After(output, "unknown command: " + marker + "\n");
        int next = rest.IndexOf("unknown command:", 1);
        // With no later marker, the snapshot runs to the end of the output.
        return next < 0 ? rest : rest.Substring(0, next);
    }

    static string Sprite(string block, string name)
    {
        // The leading "/" and trailing space make the match exact, so "ControlSoundLevel1" does
        // not also match a longer name that begins the same way.
        string line = block.Split('\n').FirstOrDefault(l => l.Contains("/" + name + " "));
        // 7 is the length of "sprite=", and the value ends at the next space. The result is null
        // when no line names the object, which callers read as "not displayed".
        return line == null ? null : line.Substring(line.IndexOf("sprite=") + 7).Split(' ')[0];
    }

    static string Fill(string block)
    {
        string line = block.Split('\n').FirstOrDefault(l => l.StartsWith("UIRootCursor/CursorBg "));
        // 5 is the length of "fill=", and the rest of the line is the ring's fill. "0" means the
        // ring is empty.
        return line == null ? null : line.Substring(line.IndexOf("fill=") + 5);
    }

    static int Filled(string block, string level, string front)
    {
        // Counts which of the eight level cells show the front sprite, so level 5 gives 5.
        return Enumerable.Range(1, 8).Count(i => Sprite(block, level + i) == front);
    }

    /// <summary>True when the kernel's buttons and HandlerVideoPlayEvent's both show, false when neither, null when one.</summary>
    static bool? Shown(string block)
    {
        bool kernel = Sprite(block, "ControlBrightnessIncreaseButton") != null, handler = Sprite(block, "ControlPlayVideoButton") != null;
        // A half-shown panel gives null, which makes both Assert.True and Assert.False fail.
        return kernel == handler ? kernel : (bool?)null;
    }

    [Fact]
    public void Job7_TheWholePanelShowsAndHidesByClickTimeOutsAndLookingBack()
    {
        // Looking away for HandlerVideoPlayEvent's time-out, gazing the screen for the kernel's.
        string output = Clip().Run("clip_LR.mp4", "wait 0.5", "#start", "show", "look Screen", "click", "#shown", "show", "click", "#hidden", "show",
            "click", "look CtrlPlane", "wait 17", "#out", "show", "look Screen", "#back", "show", "wait 6.5", "#gazed", "show", "click", "#again", "show");
        // The start, a second click, 17 s looking away and 6.5 s gazing at the screen must each
        // leave the whole panel hidden.
        foreach (string hidden in new[] { "#start", "#hidden", "#out", "#gazed" }) Assert.False(Shown(At(output, hidden)), hidden);
        foreach (string shown in new[] { "#shown", "#back", "#again" }) Assert.True(Shown(At(output, shown)), shown);
        // The panel brought back by the last click also carries the view-mode buttons.
        Assert.NotNull(Sprite(At(output, "#again"), "Control360ModeOnButton"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job10_BrightnessStepsUpFromTheDeviceValueWhileGazedAndStopsAtLevel8()
    {
        // The device starts at 102, level 4; each step is 31.
        string output = Run(Clip(), "look ControlBrightnessIncreaseButton", Dwell, "#one", "show", "wait 9", "#eight", "show", Dwell, "#held", "show");
        // One dwell moves level 4 to 5. The increase button keeps its select sprite while it can
        // still step.
        Assert.Equal(5, Filled(At(output, "#one"), "ControlBrightnessLevel", "brightness_front"));
        Assert.Equal("brightness_increase_select", Sprite(At(output, "#one"), "ControlBrightnessIncreaseButton"));
        // About three seconds per step take it from 5 to 8 within the 9 s wait. At the top, the
        // button falls back to its normal sprite.
        Assert.Equal(8, Filled(At(output, "#eight"), "ControlBrightnessLevel", "brightness_front"));
        Assert.Equal("brightness_increase_normal", Sprite(At(output, "#eight"), "ControlBrightnessIncreaseButton"));
        // At level 8, a further dwell leaves the ring at "0": the ring no longer fills.
        Assert.Equal("0", Fill(At(output, "#held")));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job11_VolumeStepsUpWhileGazedAndStopsAtLevel8()
    {
        // The device's volume is 5 of 15: level 5, one unit a level.
        string output = Run(Clip(), "look ControlSoundIncreaseButton", Dwell, "#one", "show", "wait 6", "#eight", "show", Dwell, "#held", "show");
        // One dwell: 5 to 6. The 6 s wait then adds two more steps, reaching 8.
        Assert.Equal(6, Filled(At(output, "#one"), "ControlSoundLevel", "sound_front"));
        Assert.Equal(8, Filled(At(output, "#eight"), "ControlSoundLevel", "sound_front"));
        Assert.Equal("sound_increase_normal", Sprite(At(output, "#eight"), "ControlSoundIncreaseButton"));
        // The extra dwell at level 8 changes nothing.
        Assert.Equal(8, Filled(At(output, "#held"), "ControlSoundLevel", "sound_front"));
        Assert.DoesNotContain("error", output);
    }

    [Theory]
    [InlineData("ControlBrightnessReduceButton", "ControlBrightnessLevel", "brightness_reduce_normal")]
    [InlineData("ControlSoundReduce", "ControlSoundLevel", "sound_reduce_normal")]
    public void ReducingStopsAtLevel0(string button, string level, string stopped)
    {
        // The panel hides after its time-out; looking back at the screen shows it again.
        string output = Run(Clip(), "look " + button, "wait 18.1", "look Screen", "#end", "show");
        string end = At(output, "#end");
        // Both rows count the sound_bg sprite. All eight cells empty means level 0.
        Assert.Equal(8, Filled(end, level, "sound_bg"));
        // At level 0, the reduce button shows its normal sprite.
        Assert.Equal(stopped, Sprite(end, button));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job12_TopDownLayoutKeepsThePositionAndSetsThePlayType()
    {
        // The layout switch comes about 5.6 s in (0.5 + 2 + 3.1), so a kept position reads
        // 00:00:05. The two clicks hide the panel and then show it again.
        string output = Run(Clip(), "wait 2", "look ControlTopDownLayoutButton", Dwell, "look Screen", "click", "click", "#after", "show");
        string after = At(output, "#after");
        // The panel shown again draws the layout from the player's play type.
        Assert.Equal("top_down_layout1", Sprite(after, "ControlTopDownLayoutButton"));
        Assert.Equal("left_right_layout2", Sprite(after, "ControlLeftRightLayoutButton"));
        Assert.Contains("Label label=\"00:00:05/", after);
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void TheLayoutAlreadyChosenDoesNotFireAgain()
    {
        // clip_LR plays left-right: its button is chosen, so the ring stays empty; another fills.
        string output = Run(Clip(), "look ControlLeftRightLayoutButton", "wait 1.5", "#chosen", "show", "look ControlDefaultLayoutButton", "wait 1.5", "#other", "show");
        // The already chosen layout's ring stays at "0" after 1.5 s of gaze, while another layout
        // button starts filling in the same time.
        Assert.Equal("0", Fill(At(output, "#chosen")));
        Assert.NotEqual("0", Fill(At(output, "#other")));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job13_ViewModeButtonsSwitchScenesWithTheWholePanelAndLookingDownAndUpShowsItIn360()
    {
        // "turn 80 0" and then "turn 5 0" give the look down and back up that brings the panel up
        // in Around.
        string output = Run(Clip(), "look Control360ModeOnButton", Dwell, "wait 0.5", "#around", "show", "look Screen", "click", "#click", "show",
            "click", "look", "turn 80 0", "turn 5 0", "#down-up", "show",
            "look Control180ModeOnButton", Dwell, "wait 0.5", "turn 80 0", "turn 5 0", "look ControlDefaultModeOnButton", Dwell, "wait 0.5");
        Assert.Null(Sprite(At(output, "#around"), "ControlBrightnessIncreaseButton"));
        // The panel left shown in Cinema comes back whole in Around: the kernel's buttons and play/pause.
        Assert.NotNull(Sprite(At(output, "#click"), "ControlBrightnessIncreaseButton"));
        Assert.Equal("pause_normal", Sprite(At(output, "#click"), "ControlPlayVideoButton"));
        Assert.True(Shown(At(output, "#down-up")));
        // Zero time labels would mean the video did not follow into Around.
        Assert.DoesNotContain("00:00:00/00:00:00", At(output, "#down-up"));
        string scenes = string.Join(" ", output.Split('\n').Where(l => l.StartsWith("scene ")));
        // Joins every "scene" line, so the test checks both the order of scene changes and that
        // there are no extra ones.
        Assert.Equal("scene Loading scene Cinema scene Around scene HalfAround scene Cinema", scenes);
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job14_TheScreenButtonSwitchesWideAndNormalOncePerGaze()
    {
        // The second dwell never leaves the button, so it must not toggle again. Only looking at
        // Screen and back re-arms it.
        string output = Run(Clip(), "look ControlChangeScreenButton", Dwell, "#wide", "show", Dwell, "#held", "show",
            "look Screen", "look ControlChangeScreenButton", Dwell, "#normal", "show");
        Assert.Equal("wide_screen_enter", Sprite(At(output, "#wide"), "ControlChangeScreenButton"));
        Assert.Equal("wide_screen_enter", Sprite(At(output, "#held"), "ControlChangeScreenButton"));
        Assert.Equal("normal_screen_enter", Sprite(At(output, "#normal"), "ControlChangeScreenButton"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job15_SubtitlesFollowThePlayPositionAndTheButtonTurnsThemOffAndOn()
    {
        // Runs without the Panel prefix so the subtitles can be read at 1.5 s and 4.5 s before any
        // control is touched.
        string output = Clip().Run("clip_LR.mp4", "wait 1.5", "#first", "show", "wait 3", "#second", "show",
            "look Screen", "click", "look ControlSubtitleButton", Dwell, "look Screen", "click", "#off", "show",
            "click", "look ControlSubtitleButton", Dwell, "look Screen", "click", "#on", "show");
        Assert.Contains("Subtitle_Label label=\"Hello there\n\"", At(output, "#first"));
        Assert.Contains("Subtitle_Label label=\"Second cue\nline two\"", At(output, "#second"));
        // With subtitles turned off, the label is empty even though a cue is current.
        Assert.Contains("Subtitle_Label label=\"\"", At(output, "#off"));
        // By "#on", playback is past 6 s, inside the third cue.
        Assert.Contains("Subtitle_Label label=\"Third\n\"", At(output, "#on"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void SubtitleStartsRoundToTheNearestSecondAndCuesOfOneSecondAreJoined()
    {
        // A starts at 1.6 s and B at 2.2 s. Both round to 2 s, so they fall in one second and are
        // joined.
        string srt = "1\n00:00:01,600 --> 00:00:03,000\nA\n\n2\n00:00:02,200 --> 00:00:03,000\nB\n\n";
        string output = Clip(srt).Run("clip_LR.mp4", "wait 1.9", "#early", "show", "wait 0.5", "#joined", "show");
        // At 1.9 s the label is still empty, because A's rounded start of 2 s has not come.
        Assert.Contains("Subtitle_Label label=\"\"", At(output, "#early"));
        // At 2.4 s both cues show in one label.
        Assert.Contains("Subtitle_Label label=\"A\n   B\n\"", At(output, "#joined"));
    }

    [Fact]
    public void Job16_VoidModeHidesTheCinemaAndTheSphereTakesAClick()
    {
        string output = Run(Clip(), "look ControlVoidButton", Dwell, "#void", "show", "look Cinema", "look Sphere", "click",
            "look ControlCinemaButton", Dwell, "look Cinema", "#cinema", "show");
        Assert.Equal("void_enter", Sprite(At(output, "#void"), "ControlVoidButton"));
        Assert.Equal("cinema_exit", Sprite(At(output, "#void"), "ControlCinemaButton"));
        // Exactly one miss: looking at Cinema fails while void mode is on, and succeeds once the
        // cinema button has turned it off.
        Assert.Single(output.Split('\n'), l => l == "no object Cinema");
        Assert.Equal("cinema_enter", Sprite(At(output, "#cinema"), "ControlCinemaButton"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job16_TheSphereAimsTheScreensWhereTheTurnedHeadLooksAndThePromptShowsAWhileAfterTheScreenIsLeft()
    {
        string output = Run(Clip(), "look ControlVoidButton", Dwell, "turn 10 40", "look Sphere", "click", "show ScreenL",
            "look Screen", "look", "wait 1", "#soon", "show", "wait 2.1", "#left", "show", "look Sphere", "click", "#clicked", "show");
        // The left screen's tag sits 0.5 up and 9 ahead of the head: turned 10 down and 40 right.
        Assert.Contains("ScreenL at 5.75 -1.07 6.86 turned 10 40 0", output);
        // The correction prompt is still hidden 1 s after leaving the screen. It shows after 3.1
        // s, and a click on the sphere removes it.
        Assert.DoesNotContain("CorrectionPrompt", At(output, "#soon"));
        Assert.Contains("CorrectionPrompt label=", At(output, "#left"));
        Assert.DoesNotContain("CorrectionPrompt", At(output, "#clicked"));
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void Job17_AVideosSettingsComeBackWhenItIsOpenedAgainAndStayItsOwn()
    {
        // The same host serves both runs of clip_LR, so the settings saved by the first run are
        // read back by the second.
        Host host = Clip();
        // An empty second video that never had its settings changed.
        host.Put("other.mp4", string.Empty);
        Run(host, "look ControlSubtitleButton", Dwell, "look ControlChangeScreenButton", Dwell, "look ControlVoidButton", Dwell);
        string again = Run(host, "look Cinema", "#again", "show");
        string other = host.Run("other.mp4", Panel.Concat(new[] { "look Cinema", "#other", "show" }).ToArray());
        // Only the sprite's start is compared.
        Assert.StartsWith("subtitle_exit", Sprite(At(again, "#again"), "ControlSubtitleButton"));
        Assert.Equal("wide_screen_enter", Sprite(At(again, "#again"), "ControlChangeScreenButton"));
        Assert.Equal("void_enter", Sprite(At(again, "#again"), "ControlVoidButton"));
        Assert.Contains("no object Cinema", again);
        // The other video keeps the starting settings, so its subtitles, cinema and screen are
        // untouched.
        Assert.StartsWith("subtitle_enter", Sprite(At(other, "#other"), "ControlSubtitleButton"));
        Assert.Equal("cinema_enter", Sprite(At(other, "#other"), "ControlCinemaButton"));
        Assert.DoesNotContain("no object Cinema", other);
        Assert.DoesNotContain("error", again + other);
    }
}
