// The FileChoose scene (the file list) and its MovieItem tile prefab, as the editor would have saved
// them: the objects FileInit, FileSearch and FileChooseUtil look up. The list view is on layer
// Default, the cursor on UI; the camera mask 1591 shows both but not the feedback screen's layer.
using UnityEngine;

static partial class Scenes
{
    static partial void RegisterFileChoose()
    {
        Engine.RegisterScene("FileChoose", FileChoose);
    }

    private static void FileChoose()
    {
        Build.Begin();
        Build.Head(1591);

        // The gaze cursor: its ring fills while a control is looked at.
        Build.Sprite("UIRootCursor/CursorBg", "cursor_bg", 0f);
        Build.Sprite("UIRootCursor/Sprite", "cursor");
        Build.Sprite("point", "point");
        foreach (string path in new[] { "UIRootCursor", "UIRootCursor/CursorBg", "UIRootCursor/Sprite", "point" })
            Build.Obj(path).layer = 5;

        // The six file-list controls that FileChooseUtil.createButton places.
        Control(FileChooseUtil.mControlLeftButtonName, "arrow_left");
        Control(FileChooseUtil.mControlRightButtonName, "arrow_right");
        Control(FileChooseUtil.mControlBackButtonName, "back");
        Control(FileChooseUtil.mControlHomeButtonName, "home");
        Control(FileChooseUtil.mControlFeedBackName, "feedback");
        Build.Label(FileChooseUtil.mFilePathLabelName);

        Build.Obj("Movies");
        Build.Sprite("Loading", "loading");
        MovieItem();

        Build.Add<FileInit>("FileInit");
        BuildFeedBack();
    }

    private static void Control(string name, string spriteName)
    {
        Build.Sprite(name, spriteName);
        Build.Add<BoxCollider>(name);
    }

    /// <summary>One tile: a folder or a video, with its open button (MovieItemOpenRoot) hidden until looked at.</summary>
    private static void MovieItem()
    {
        Build.Add<BoxCollider>("MovieItem");
        Build.Sprite("MovieItem/MovieItem/FolderBG", "folder_bg");
        Build.Sprite("MovieItem/MovieItem/FileBG", "file_bg");
        Build.Add<UITexture>("MovieItem/MovieItem/MovieThumbnail");
        Build.Label("MovieItem/MovieItem/MovieName");
        Build.Sprite("MovieItem/MovieItem/ChooseSprite", "choose", 0f);
        Build.Add<BoxCollider>("MovieItem/MovieItemOpenRoot/MovieItemOpen");
        Build.Sprite("MovieItem/MovieItemOpenRoot/MovieItemOpen/ItemOpenNormal", "file_open_normal");
        Build.Sprite("MovieItem/MovieItemOpenRoot/MovieItemOpen/ItemOpenEnter", "file_open_enter", 0f);
        Engine.RegisterPrefab("MovieItem", Build.Obj("MovieItem"));
    }
}
