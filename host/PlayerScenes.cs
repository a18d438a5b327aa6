// The player scenes Cinema, Around (360) and HalfAround (180), as the editor would have saved them:
// every object the player scripts look up, with its components, starting sprites and wired callbacks.
// Positions are world positions (the engine stand-in has no parent math); the gazed buttons lie apart
// so that the gaze pointer travels between them.
using UnityEngine;

static partial class Scenes
{
    static partial void RegisterPlayer()
    {
        Engine.RegisterScene(Global.SceneNameCinema, () => Player(Global.SceneNameCinema));
        Engine.RegisterScene(Global.SceneNameAround, () => Player(Global.SceneNameAround));
        Engine.RegisterScene(Global.SceneNameHalfAround, () => Player(Global.SceneNameHalfAround));
    }

    /// <summary>Cinema: cinema model, guide, parameter labels, void mode; Around/HalfAround: the head's 360Tag.</summary>
    private static void Player(string scene)
    {
        bool cinema = scene == Global.SceneNameCinema;
        Build.Begin();

        // The eyes' screens (the video's halves) and the screen that takes the click (the kernel's).
        GameObject screenL = At("ScreenL", 0, 0, 10), screenR = At("ScreenR", 0, 0, 10);
        screenL.layer = LayerMask.NameToLayer("Left");
        screenR.layer = LayerMask.NameToLayer("Right");
        foreach (GameObject s in new[] { screenL, screenR })
        {
            s.AddComponent<Renderer>();
            s.transform.localScale = new Vector3(1.6f, 1, 1);
        }
        MediaPlayerCtrlEx player = screenL.AddComponent<MediaPlayerCtrlEx>();
        player.m_LeftTargetMaterial = player.m_objResizeL = screenL;
        player.m_RightTargetMaterial = player.m_objResizeR = screenR;
        At("Screen", 0, 0, 10.1f).AddComponent<HandlerVideoPlayEvent>();
        Build.Gaze("Screen", null, null);

        // Headset: camera rig, left eye, gaze pointer and cursor ring.
        Build.Head(1591);
        Build.Add<InitCardboard>("CardboardMain");
        Build.Add<Camera>("CardboardMain/Head/Main Camera/Main Camera Left").cullingMask = 567;
        Build.Add<CardboardEye>("CardboardMain/Head/Main Camera/Main Camera Left").toggleCullingMask = 1 << 10;
        if (!cinema) At("CardboardMain/Head/360Tag", 0, -0.5f, 4);
        At("GazePointer", 0, 0, 5);
        Build.Sprite("UIRootCursor/CursorBg", "cursor_bg", 0);
        Build.Sprite("UIRootCursor/Sprite", "cursor", 0.001f);

        // The control panel: PlayerKernelControl's controls, HandlerVideoPlayEvent's buttons.
        Build.Add<PlayerKernelControl>("PlayerCtrlRoot");
        At("PlayerCtrlRoot/CtrlPlane", 0, 0, 5.5f).AddComponent<UISprite>().spriteName = "ctrl_plane";
        Label("PlayerCtrlRoot/UIRootVideoNameLabel", "Container/Label", 0, 1.8f);
        Handler("PlayerCtrlRoot/UIRootBackButton/ControlBackButton", "back_file_list_normal", -2.8f, 1.8f);
        Handler("PlayerCtrlRoot/UIRootPlayVideo/ControlPlayVideoButton", "pause_normal", -2.8f, -1.5f);
        // The kernel's buttons (brightness, volume, layout, view mode, screen, subtitles, cinema/void).
        const string choose = "PlayerCtrlRoot/UIRootChooseLayout/";
        Button(choose + "ControlBrightnessIncreaseButton", "brightness_increase_normal", 2.4f, 1);
        Button(choose + "ControlBrightnessReduceButton", "brightness_reduce_normal", 2.4f, 0.2f);
        for (int i = 1; i <= 8; i++) Build.Sprite(choose + "ControlBrightnessLevel" + i, "sound_bg");
        Button(choose + "ControlSoundIncreaseButton", "sound_increase_normal", 3.2f, 1);
        Button(choose + "ControlSoundReduce", "sound_reduce_normal", 3.2f, 0.2f);
        // The kernel's volume bar has 8 steps; HandlerVideoPlayEvent's 10-step bar also looks up 9 and 10, kept unseen.
        for (int i = 1; i <= 10; i++) Build.Sprite(choose + "ControlSoundLevel" + i, "sound_bg").transform.localScale = i <= 8 ? Vector3.one : Vector3.zero;
        Choice(choose + "ControlDefaultLayout", "default_layout2", -1, 1);
        Choice(choose + "ControlTopDownLayout", "top_down_layout2", 0, 1);
        Choice(choose + "ControlLeftRightLayout", "left_right_layout2", 1, 1);
        Choice(choose + "Control360ModeOn", scene == Global.SceneNameAround ? "ModeAround1" : "ModeAround2", -1, 0.4f);
        Choice(choose + "Control180ModeOn", scene == Global.SceneNameHalfAround ? "ModeHalfAround1" : "ModeHalfAround2", 0, 0.4f);
        Choice(choose + "ControlDefaultModeOn", cinema ? "ModeDefault1" : "ModeDefault2", 1, 0.4f);
        Button(choose + "ControlChangeScreenButton", "normal_screen_enter", -1, -0.3f);
        Build.Label(choose + "ChangeScreenLabel");
        Button(choose + "ControlSubtitleButton", "subtitle_enter", 0, -0.3f);
        Build.Label(choose + "SubtitleLabel");
        if (cinema)
        {
            Button(choose + "ControlCinemaButton", "cinema_enter", 1, -0.3f);
            Button(choose + "ControlVoidButton", "void_exit", 1.6f, -0.3f);
            Build.Label(choose + "SceneLabel");
        }
        // HandlerVideoPlayEvent's panels, shown and hidden (and raised under the guide) by it.
        foreach (string bg in new[] { "PlaneLayoutBg", "PlaneModeBg", "PlaneChange" })
        {
            Build.Add<UIPanel>("PlayerCtrlRoot/" + bg);
            Build.Sprite("PlayerCtrlRoot/" + bg, "panel_bg");
        }
        foreach (string root in new[] { "UIRootDefaultLayout", "UIRootTopDownLayout", "UIRootLeftRightLayout", "UIRoot360ModeOn", "UIRoot360ModeOff", "UIRootChangeScreen" })
            Build.Add<UIPanel>("PlayerCtrlRoot/" + root);
        foreach (string root in new[] { "UIRootBrightnessIncrease", "UIRootBrightnessReduce", "UIRootSoundIncrease", "UIRootSoundReduce" })
            Build.Obj("PlayerCtrlRoot/" + root);
        for (int i = 1; i <= 10; i++)
        {
            if (i <= 8) Build.Obj("PlayerCtrlRoot/UIRootBrightnessLevel" + i);
            Build.Obj("PlayerCtrlRoot/UIRootSoundLevel" + i);
        }

        // The slider with its time and preview labels, shown and hidden with the panel.
        GameObject slider = At("SliderRoot/UIRootSlider/ControlPlayerSlider", 0, -1.5f);
        slider.AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 0.1f);
        slider.AddComponent<UISlider>();
        HandlerVideoPlayEvent seek = slider.AddComponent<HandlerVideoPlayEvent>();
        Build.Gaze("SliderRoot/UIRootSlider/ControlPlayerSlider", seek.OnEnterCallBack, seek.OnExitCallBack);
        Label("SliderRoot/UIRootDurationLabel", "Container/Label", 2.6f, -1.5f).text = "00:00:00/00:00:00";
        Label("SliderRoot/UIRootVideoSeekLabel", "Container/Label", 0, -1.2f);

        // Subtitles.
        At("UIRootSubtitle", 0, -1.5f, 16);
        Build.Label("UIRootSubtitle/Subtitle_Label").transform.localScale = new Vector3(10, 10, 10);
        if (!cinema) return;

        // Cinema only: the cinema model and its light, void mode's sphere and tags, the correction prompt,
        // the first-time guide and the headset's parameter labels.
        Build.Obj("Cinema");
        Build.Add<Light>("Dlight");
        At("Sphere", 0, 0, -30);
        At("CardboardMain/Head/ScreenLTag", 0, 0.5f, 9);
        At("CardboardMain/Head/ScreenTag", 0, 0.5f, 9.1f);
        At("CardboardMain/Head/SeekLabelTag", 0, -0.7f, 5);
        At("CardboardMain/Head/Target", 0, 0.5f, 0);
        Build.Obj("ExternalControlUI");
        Build.Label("CorrectionPrompt");
        foreach (string part in new[] { "Default", "TopDown", "LeftRight", "360On", "360Off", "NormalAndFull", "KuoHao1", "KuoHao2", "KuoHao1Prompt1", "KuoHao1Prompt2", "KuoHao2Prompt", "Mask" })
            Build.Sprite("UIRootGuid" + part, "guid_" + part.ToLowerInvariant());
        GuidButtonClick iKnow = At("UIRootGuidIKnow/ControlIKnowButton", 0, -2.2f, 4.5f).AddComponent<GuidButtonClick>();
        iKnow.gameObject.AddComponent<UISprite>().spriteName = "guid_i_know";
        Build.Gaze("UIRootGuidIKnow/ControlIKnowButton", iKnow.GuidButtonEnterCallBack, iKnow.GuidButtonExitCallBack);
        foreach (string part in new[] { "Mode", "CameraDistance", "CameraHeight", "CameraScreen", "ScreenDistance", "ScreenVertical" })
            Build.Label("ParameterLabel/Container/" + part, part);
        Build.Sprite("ControlTool", "control_tool");
    }

    /// <summary>The object at this path, placed at this world position.</summary>
    private static GameObject At(string path, float x, float y, float z = 5)
    {
        GameObject go = Build.Obj(path);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A label root with its label, both at the same place.</summary>
    private static UILabel Label(string root, string label, float x, float y)
    {
        At(root, x, y);
        At(root + "/" + label, x, y);
        return Build.Label(root + "/" + label);
    }

    private static void Button(string path, string sprite, float x, float y)
    {
        At(path, x, y).AddComponent<UISprite>().spriteName = sprite;
    }

    /// <summary>A choice's button and its fill ("Front"), chosen when the button's sprite ends in 1.</summary>
    private static void Choice(string path, string sprite, float x, float y)
    {
        Button(path + "Button", sprite, x, y);
        Build.Sprite(path + "Front", "front", sprite.EndsWith("1") ? 1 : 0);
    }

    /// <summary>A button whose gaze HandlerVideoPlayEvent takes (no kernel control handles it).</summary>
    private static void Handler(string path, string sprite, float x, float y)
    {
        Button(path, sprite, x, y);
        HandlerVideoPlayEvent handler = Build.Add<HandlerVideoPlayEvent>(path);
        Build.Gaze(path, handler.OnEnterCallBack, handler.OnExitCallBack);
    }
}
