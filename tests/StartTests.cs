/*
 * Checks the start: with no handed-in video, or an empty path, Loading shows progress and the file
 * list opens; a handed-in video goes straight to the player.
 */
using Xunit;

public class StartTests
{
    [Theory]
    [InlineData(null)]
    [InlineData("")] // an empty handed-in path is no video
    public void WithoutAHandedInVideoLoadingShowsProgressThenOpensTheFileList(string video)
    {
        Host host = new Host("a.mp4");
        // The two shows catch the progress text at 0% and at 50%, and the final wait gives the
        // file list time to open.
        string output = host.Run(video, "show", "wait 0.1", "show", "wait 1");
        Assert.StartsWith("scene Loading", output);
        Assert.Contains("Canvas/Text text=\"Loading...0%\"", output);
        Assert.Contains("Canvas/Text text=\"Loading...50%\"", output);
        Assert.Contains("scene FileChoose", output);
        Assert.DoesNotContain("scene Cinema", output);
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void AHandedInVideoOpensThePlayer()
    {
        Host host = new Host("clip.mp4");
        string output = host.Run("clip.mp4", "wait 1", "look Screen", "click", "show");
        Assert.Contains("scene Cinema", output);
        // The player plays the handed-in path: its name label shows that file.
        Assert.Contains("UIRootVideoNameLabel/Container/Label label=\"clip.mp4\"", output);
        Assert.DoesNotContain("scene FileChoose", output);
        Assert.DoesNotContain("error", output);
    }
}
