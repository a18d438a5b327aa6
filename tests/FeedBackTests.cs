/*
 * Tests the voice feedback screen, which is opened from the file list when no video is handed in.
 * Run puts the Open steps first, flattens the Press arrays and single commands into one script,
 * and fails on any "error" in the output. Shows splits the output at each cursor ring line, so
 * shows[i] is what the i-th "show" printed. Stored returns the contents of feedback.txt, or null
 * when nothing was stored. The scripts switch the network with "net off" and "net on", speak with
 * "say", and check labels, buttons and the stored text.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Job 21: voice feedback, opened from the file list of the FileChoose scene.</summary>
public class FeedBackTests
{
    /// <summary>The start, then the feedback button on the file list.</summary>
    private static readonly string[] Open = { "wait 1", "look ControlFeedBackButton", "wait 3", "look" };

    /// <summary>
    /// A dwell on a feedback button (its ring fills in 150 steps), then the gaze moves off and the button
    /// acts once the network answer is in (0.16 s, continue 0.36 s).
    /// </summary>
    private static string[] Press(string button) { return new[] { "look " + button, "wait 3", "look", "wait 0.4" }; }

    private static string Run(Host host, params object[] steps)
    {
        // A step is either a string array from Press or a single string. Anything else would throw
        // when cast to string.
        string[] commands = Open.Concat(steps.SelectMany(s => s as string[] ?? new[] { (string)s })).ToArray();
        // A null video puts the host in the FileChoose scene.
        string output = host.Run(null, commands);
        Assert.DoesNotContain("error", output);
        return output;
    }

    /// <summary>What each show printed (each starts with the cursor ring).</summary>
    private static string[] Shows(string output)
    {
        // Skip(1) drops the text that came before the first show.
        return output.Split(new[] { "UIRootCursor/CursorBg" }, System.StringSplitOptions.None).Skip(1).ToArray();
    }

    private static string Stored(Host host)
    {
        string file = Path.Combine(host.Data, "feedback.txt");
        return File.Exists(file) ? File.ReadAllText(file) : null;
    }

    [Fact]
    public void SpokenFeedbackIsSentStoredAndBackReturnsToTheFileList()
    {
        Host host = new Host("a.mp4");
        string output = Run(host, "show", Press("ClickBeginSpeechButton"), "say the picture is sharp", "wait 1", "show",
            Press("ClickSendButton"), "show", "wait 2", "show", Press("ReturnStart"), "show");
        string[] shows = Shows(output);
        // Five show commands, so five snapshots.
        Assert.Equal(5, shows.Length);
        // Once feedback is open, the file list's button is gone.
        Assert.DoesNotContain("ControlFeedBackButton", shows[0]);
        Assert.Contains("UIRootFeedBack/ClickBeginSpeechButton", shows[0]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"the picture is sharp\"", shows[1]);
        // "the picture is sharp" is 20 characters long.
        Assert.Contains("UIRootFeedBack/FullCountLabel label=\"20/\"", shows[1]);
        Assert.Contains("UIRootFeedBack/ClickSendButton", shows[1]);
        // After the send, the success label shows and the text box is cleared for a new begin.
        Assert.Contains("UIRootFeedBack/ControlFeedBack/SuccessLabel", shows[2]);
        Assert.Contains("UIRootFeedBack/ClickBeginSpeechButton", shows[2]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"\"", shows[2]);
        // Two seconds later the success label is gone.
        Assert.DoesNotContain("SuccessLabel", shows[3]);
        Assert.Contains("ControlFeedBackButton sprite=feedback", shows[4]);
        Assert.DoesNotContain("UIRootFeedBack", shows[4]);
        // The sent text is stored with a trailing newline.
        Assert.Equal("the picture is sharp\n", Stored(host));
    }

    [Fact]
    public void PastOneHundredCharactersTheTextStopsAndOnlyTheFullSendIsOffered()
    {
        Host host = new Host("a.mp4");
        string first = new string('a', 60), second = new string('b', 50);
        string output = Run(host, Press("ClickBeginSpeechButton"), "say " + first, "wait 2",
            Press("ClickContinueSpeechTwoButton"), "say " + second, "wait 2", "show", Press("ClickFullSendButton"), "show");
        string[] shows = Shows(output);
        // 60 a's plus 50 b's make 110 characters. The label keeps the first 100 (60 a's and 40
        // b's) and counts "100/".
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"" + (first + second).Substring(0, 100) + "\"", shows[0]);
        Assert.Contains("UIRootFeedBack/FullCountLabel label=\"100/\"", shows[0]);
        Assert.Contains("UIRootFeedBack/ClickFullSendButton", shows[0]);
        // At 100 characters, the normal send, continue and listening are all withdrawn, leaving
        // only the full send.
        Assert.DoesNotContain("ClickSendButton", shows[0]);
        Assert.DoesNotContain("ClickContinueSpeechTwoButton", shows[0]);
        Assert.DoesNotContain("ListeningLabel", shows[0]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/SuccessLabel", shows[1]);
        Assert.DoesNotContain("ClickFullSendButton", shows[1]);
        Assert.NotNull(Stored(host));
    }

    [Fact]
    public void SayAgainDropsTheLastSentenceAndEmptyTurnsTheSendButtonOff()
    {
        Host host = new Host("a.mp4");
        string output = Run(host, Press("ClickBeginSpeechButton"), "say first part", "wait 1",
            Press("ClickContinueSpeechTwoButton"), "say second", "wait 1", "show",
            Press("ClickSayAgainButton"), "show", "say third", "wait 1", "show",
            Press("ClickEmptyButton"), "show", Press("ClickSendButton"), "wait 1", "show");
        string[] shows = Shows(output);
        // Sentences are joined without a space: 10 + 6 = 16 characters.
        Assert.Contains("Label label=\"first partsecond\"", shows[0]);
        Assert.Contains("FullCountLabel label=\"16/\"", shows[0]);
        // Say-again removes "second" (back to 10) and starts listening again, so the next "say"
        // appends "third".
        Assert.Contains("Label label=\"first part\"", shows[1]);
        Assert.Contains("FullCountLabel label=\"10/\"", shows[1]);
        Assert.Contains("UIRootFeedBack/ListeningLabel", shows[1]);
        Assert.Contains("Label label=\"first partthird\"", shows[2]);
        Assert.Contains("ControlFeedBack/Label label=\"\"", shows[3]);
        Assert.DoesNotContain("FullCountLabel", shows[3]);
        // After emptying, the send button shows its normal sprite and pressing it sends nothing,
        // so nothing is stored.
        Assert.Contains("UIRootFeedBack/ClickSendButton sprite=NormalSend", shows[4]);
        Assert.DoesNotContain("SuccessLabel", shows[4]);
        Assert.Null(Stored(host));
    }

    [Fact]
    public void TwoVolumeReadingsStartTheListeningAnimationAndFiveSilentOnesStopIt()
    {
        // One reading a frame: a, b, the pause between words, c, d, then the silence after speech.
        Host host = new Host("a.mp4");
        // Each "show" comes after a short wait, so the snapshots land on the frames the existing
        // comment lists: before the second reading, during speech and the pause, and after the
        // silence.
        string output = Run(host, Press("ClickBeginSpeechButton"), "say ab cd", "show", "wait 0.02", "show",
            "wait 0.14", "show", "wait 0.02", "show");
        string[] shows = Shows(output);
        Assert.DoesNotContain("BackGroundOne", shows[0]);
        Assert.Contains("UIRootFeedBack/BackGroundOne", shows[1]);
        Assert.Contains("UIRootFeedBack/BackGroundOne", shows[2]);
        Assert.DoesNotContain("BackGroundOne", shows[3]);
        Assert.Contains("UIRootFeedBack/ListeningLabel", shows[3]);
    }

    [Fact]
    public void WithoutNetworkBeginDoesNotListenAndSendingFails()
    {
        Host host = new Host("a.mp4");
        // Begin with the network off shows NetLabel and does not listen. A send made after the
        // network drops fails, and 2 s later the failure label goes and the text stays.
        string output = Run(host, "net off", Press("ClickBeginSpeechButton"), "show", "net on",
            Press("ClickBeginSpeechButton"), "say hello", "wait 1", "net off", Press("ClickSendButton"), "show",
            "wait 2", "show");
        string[] shows = Shows(output);
        Assert.Contains("UIRootFeedBack/ClickBeginSpeechButton", shows[0]);
        Assert.DoesNotContain("ListeningLabel", shows[0]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/NetLabel", shows[0]);
        Assert.DoesNotContain("NetLabel", shows[1]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/FailedLabel", shows[1]);
        Assert.DoesNotContain("ControlFeedBack/Label", shows[1]);
        Assert.DoesNotContain("FailedLabel", shows[2]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"hello\"", shows[2]);
        Assert.Null(Stored(host));
    }

    [Fact]
    public void ContinueAndSayAgainFollowTheNetworkAsItChangesAndShowTheNoNetworkPrompts()
    {
        // Say-again and continue take their prompts down after 0.16 s: each is looked at within that time.
        Host host = new Host("a.mp4");
        // Continue and say-again, pressed without a network, show PromptContinueLabel instead of
        // the text. With the network back, say-again clears the text and listens. A later continue
        // without a network shows ContinueNetLabel.
        string output = Run(host, Press("ClickBeginSpeechButton"), "say first", "wait 1",
            "net off", Press("ClickContinueSpeechTwoButton"), "show", "wait 2", "show",
            "look ClickSayAgainButton", "wait 3", "look", "wait 0.2", "show",
            "net on", Press("ClickSayAgainButton"), "show",
            "say", "wait 1", "net off", "look ClickContinueSpeechButton", "wait 3", "look", "wait 0.4", "show");
        string[] shows = Shows(output);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/PromptContinueLabel", shows[0]);
        Assert.DoesNotContain("ControlFeedBack/Label", shows[0]);
        Assert.DoesNotContain("ListeningLabel", shows[0]);
        Assert.DoesNotContain("PromptContinueLabel", shows[1]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"first\"", shows[1]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/PromptContinueLabel", shows[2]);
        Assert.DoesNotContain("ListeningLabel", shows[2]);
        Assert.DoesNotContain("PromptContinueLabel", shows[3]);
        Assert.Contains("UIRootFeedBack/ControlFeedBack/Label label=\"\"", shows[3]);
        Assert.Contains("UIRootFeedBack/ListeningLabel", shows[3]);
        Assert.Contains("UIRootFeedBack/ContinueNetLabel", shows[4]);
        Assert.DoesNotContain("ListeningLabel", shows[4]);
    }

    [Theory]
    [InlineData("net on", "RetryLabel")]
    [InlineData("net off", "FailedRecognizerLabel")]
    public void NothingRecognizedShowsThePromptAndContinueListensAgain(string net, string prompt)
    {
        Host host = new Host("a.mp4");
        // An empty "say" recognizes nothing. With the network on this gives RetryLabel, and with
        // it off, FailedRecognizerLabel. Either way, continue listens again.
        string output = Run(host, Press("ClickBeginSpeechButton"), net, "say", "wait 1", "show",
            "net on", Press("ClickContinueSpeechButton"), "show", "say now heard", "wait 1", "show");
        string[] shows = Shows(output);
        Assert.Contains("UIRootFeedBack/" + prompt, shows[0]);
        Assert.Contains("UIRootFeedBack/ClickContinueSpeechButton", shows[0]);
        Assert.DoesNotContain(prompt, shows[1]);
        Assert.Contains("UIRootFeedBack/ListeningLabel", shows[1]);
        Assert.Contains("Label label=\"now heard\"", shows[2]);
    }
}
