/// <summary>
/// A video's saved view settings, filled by LitJson from the Android side's JSON.
/// </summary>
public class VideoPlayerMode
{
    public string subtitle;
    public string normalScreen;
    public string scene;
}
