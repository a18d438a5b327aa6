// The scenes the scripts expect, built as the editor would have saved them (no engine scene files).
using UnityEngine;

static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        RegisterFileChoose();
        RegisterPlayer();
    }

    private static void Loading()
    {
        Build.Begin();
        Build.Add<UnityEngine.UI.Text>("Canvas/Text");
        Build.Add<global::Loading>("Loader");
    }

    static partial void RegisterFileChoose();
    /// <summary>The feedback screen's part of FileChoose.</summary>
    static partial void BuildFeedBack();
    static partial void RegisterPlayer();
}
