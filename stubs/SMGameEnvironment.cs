// Small working replacement for the scene manager add-on: LoadScreen loads the named scene.
using UnityEngine;

public class SMGameEnvironment
{
    public static readonly SMGameEnvironment Instance = new SMGameEnvironment();
    public readonly SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager
{
    public void LoadScreen(string screenName) { Application.LoadLevelAsync(screenName); }
}
