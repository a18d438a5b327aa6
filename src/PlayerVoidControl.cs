/*
 * Manages the player's option buttons (normal or wide screen, subtitles, cinema or void mode, and
 * the sphere recenter) and stores their state per video. OnCursorSelect flips the matching flag,
 * repaints the sprites through ChangeButtonState, applies the effect and saves the three flags
 * through a Java call keyed by Global.path. The effect is a resize through MediaPlayerCtrlEx,
 * showing or hiding the cinema object, or moving screens and panels. setVideoByDBData reads the
 * saved JSON back with LitJson and applies it through changFunByUser. InitPlayerOpe records the
 * screens' starting poses so that returning to cinema mode can restore them. isClicked and isClick
 * gate repeated selects and clicks.
 */
using LitJson;
using UnityEngine;
using System;
/// <summary>
/// 全景相关操作类
/// </summary>
public class PlayerVoidControl : PlayerKernelControl
{
    /// <summary>
    /// 360标记
    /// </summary>
    private GameObject tag,playerGtrlRoot, screenLTag, screenTag, seekLabelTag;
    /// <summary>
    /// Static, so every instance shares these references, and each construction assigns them again.
    /// </summary>
    private static GameObject screenL, screenR, screen;
    /// <summary>
    /// 更换按钮对象
    /// </summary>
    private GameObject mControlChangeScreenButton;
    /// <summary>
    /// 字幕开关
    /// </summary>
    private GameObject mControlSubtitleButton;
    /// <summary>
    /// 影院模式开关
    /// </summary>
    private GameObject mControlCinemaButton;
    /// <summary>
    /// 悬浮入口的回退
    /// </summary>
    private GameObject mControlVoidButton;

    /// <summary>
    /// The object of the most recent select that passed the isClicked gate.
    /// </summary>
    private GameObject goo;
    /// <summary>
    /// The player component on ScreenL; ChangeScreenFun resets and resizes it.
    /// </summary>
    private MediaPlayerCtrlEx player;

    /// <summary>
    /// 标记原始影院的位置信息
    /// </summary>
    private Vector3 originalScreenLPosition;
    /// <summary>
    ///标记原始影院的角度信息
    /// </summary>
    private Quaternion originalScreenLRotation;

    /// <summary>
    /// Captured only when a Screen object exists; ExecuteVoid restores the Screen object to this
    /// pose.
    /// </summary>
    private Vector3 originalScreenPosition;
    private Quaternion originalScreenRotation;

    private GameObject cinema;
    private GameObject externalControlUI, sphere;
    private UISprite cursorBg, cursorSprite;
    private float count;
    private bool isAssert;
    /// <summary>
    /// 标记是否点击
    /// </summary>
    private bool isClick = false;
    /// <summary>
    /// 是否被点击
    /// </summary>
    private bool isClicked = false;
    /// <summary>
    /// 标记是否打开字幕
    /// </summary>
    public bool isShowSubtitle = true;
    /// <summary>
    /// 标记是否开启
    /// </summary>
    private bool isShowNormalScreen = true;
    /// <summary>
    /// true means cinema mode and false means void mode; ExecuteVoid and sphereClickCall branch on
    /// it.
    /// </summary>
    public bool isShowCinema = true;
    public PlayerVoidControl() : base()
    {
        InitPlayerOpe();
    }
    /// <summary>
    /// When nothing is saved, getVideoFun returns null and the current state is kept.
    /// </summary>
    public void setVideoByDBData()
    {
        VideoPlayerMode vpm = getVideoFun();
        if (vpm != null)
        {
            changFunByUser(Convert.ToBoolean(vpm.subtitle), Convert.ToBoolean(vpm.normalScreen), Convert.ToBoolean(vpm.scene));
        }
    }
    public override void InitPlayerOpe()
    {
        screenLTag = GameObject.Find("ScreenLTag");
        screenTag = GameObject.Find("ScreenTag");
        seekLabelTag = GameObject.Find("SeekLabelTag");
        tag = GameObject.Find("Target");
        cinema = GameObject.Find("Cinema");



        externalControlUI = GameObject.Find("ExternalControlUI");
        playerGtrlRoot = GameObject.Find("PlayerCtrlRoot");
        screenL = GameObject.Find("ScreenL");
        // Recorded before anything moves the screen, so ExecuteVoid can put it back.
        originalScreenLPosition = screenL.transform.position;
        originalScreenLRotation = screenL.transform.rotation;

        sphere = GameObject.Find("Sphere");
        if (sphere != null)
        {
            AddComponent(sphere);
        }

        player = screenL.GetComponent<MediaPlayerCtrlEx>();
        screenR = GameObject.Find("ScreenR");

        screen = GameObject.Find("Screen");
        if (screen != null)
        {
            originalScreenPosition = screen.transform.position;
            originalScreenRotation = screen.transform.rotation;
        }
        cursorBg = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        cursorSprite = GameObject.Find("UIRootCursor/Sprite").GetComponent<UISprite>();

        mControlChangeScreenButton = GameObject.Find("ControlChangeScreenButton");
        if (mControlChangeScreenButton != null)
        {
            AddComponent(mControlChangeScreenButton);
            // Button labels are localised through TextStringUtil keys.
            GameObject.Find("ChangeScreenLabel").GetComponent<UILabel>().text = TextStringUtil.getString("void_wide_screen");
        }
        mControlSubtitleButton = GameObject.Find("ControlSubtitleButton");
        if (mControlSubtitleButton != null)
        {
            if ("en".Equals(Global.SystemLanguage))
            {
                mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_enter_english";
            }
            else
            {
                mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_enter";
            }
            AddComponent(mControlSubtitleButton);
            GameObject.Find("SubtitleLabel").GetComponent<UILabel>().text = TextStringUtil.getString("void_subtitle");
        }
        mControlCinemaButton = GameObject.Find("ControlCinemaButton");
        if (mControlCinemaButton != null)
        {
            AddComponent(mControlCinemaButton);
            GameObject.Find("SceneLabel").GetComponent<UILabel>().text = TextStringUtil.getString("void_scene");
            // Only the prompt's text is set here; its visibility is controlled by scale,
            // elsewhere.
            GameObject.Find("CorrectionPrompt").GetComponent<UILabel>().text = TextStringUtil.getString("void_click_correction");

        }
        mControlVoidButton = GameObject.Find("ControlVoidButton");
        if (mControlVoidButton != null)
        {
            AddComponent(mControlVoidButton);
        }

        // The first paint uses the field defaults, all true, until setVideoByDBData applies saved
        // values.
        ChangeButtonState();
    }

    /// <summary>
    /// Clears isTriggerEnter when the cursor is on the control for the mode already active: the
    /// cinema button in cinema mode, and the void button or sphere in void mode.
    /// </summary>
    public override void OnCursorEnter(GameObject goo)
    {
        if (goo.name.Equals("ControlCinemaButton"))
        {
            if (isShowCinema)
            {
                isTriggerEnter = false;
            }
        }
        if (goo.name.Equals("ControlVoidButton"))
        {
            if (!isShowCinema)
            {
                isTriggerEnter = false;
            }
        }
        if (goo.name.Equals("Sphere"))
        {
            if (!isShowCinema)
            {
                isTriggerEnter = false;
            }
        }
    }

    /// <summary>
    /// Re-enables select for the next hover.
    /// </summary>
    public override void OnCursorExit(GameObject goo)
    {
        isClicked = false;
    }
    public override void OnCursorClick(GameObject goo)
    {
        isClick = true;
        OnCursorSelect(goo);
    }

    /// <summary>
    /// Collapses the correction prompt when the hover reports a trigger entry.
    /// </summary>
    public override void OnCursorHover(GameObject goo, bool isTriggerEnter)
    {
        if (isTriggerEnter)
        {
            if (GameObject.Find("CorrectionPrompt") != null)
            {
                GameObject.Find("CorrectionPrompt").transform.localScale = new Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// 改变按钮状态
    /// </summary>
    public void ChangeButtonState()
    {
        // 画面按钮
        if (mControlChangeScreenButton != null)
        {
            if (isShowNormalScreen)
            {
                mControlChangeScreenButton.GetComponent<UISprite>().spriteName = "normal_screen_enter";
            }
            else
            {
                mControlChangeScreenButton.GetComponent<UISprite>().spriteName = "wide_screen_enter";
            }
        }
        //字幕按钮
        if (mControlSubtitleButton != null)
        {
            if (isShowSubtitle)
            {
                if ("en".Equals(Global.SystemLanguage))
                {
                    mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_enter_english";
                }
                else
                {
                    mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_enter";
                }
            }
            else
            {
                if ("en".Equals(Global.SystemLanguage))
                {
                    mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_exit_english";
                }
                else
                {
                    mControlSubtitleButton.GetComponent<UISprite>().spriteName = "subtitle_exit";
                }
                
            }
        }
        //影院/虚空按钮
        if (mControlCinemaButton != null)
        {
            if (isShowCinema)
            {
                mControlCinemaButton.GetComponent<UISprite>().spriteName = "cinema_enter";
                mControlVoidButton.GetComponent<UISprite>().spriteName = "void_exit";
            }
            else
            {
                mControlCinemaButton.GetComponent<UISprite>().spriteName = "cinema_exit";
                mControlVoidButton.GetComponent<UISprite>().spriteName = "void_enter";
            }
        }
    }
    /// 
    /// 切换宽屏和非宽屏状态
    /// 
    public void ChangeScreenFun(bool isShowNormalScreen)
    {
        player.Reset();
        MediaPlayerCtrlEx.noChange = !isShowNormalScreen;
        if (!MediaPlayerCtrlEx.noChange)
        {
            player.Resize();
        }
    }
    /// 
    /// 事件处理
    /// 
    /// 
    public override void OnCursorSelect(GameObject currentGoo)
    {
        if (!isClicked)
        {
            goo = currentGoo;
            switch (goo.name)
            {
                case "ControlChangeScreenButton":
                    isShowNormalScreen = !isShowNormalScreen;
                    ChangeButtonState();
                    ChangeScreenFun(isShowNormalScreen);
                    saveVideoFun();
                    getVideoFun();
                    break;
                case "ControlSubtitleButton":
                    isShowSubtitle = !isShowSubtitle;
                    ChangeButtonState();
                    saveVideoFun();
                    break;
                case "ControlCinemaButton":
                    // A click on the mode already active returns early, which also skips the
                    // isClicked latch below. A gaze select (isClick false) reapplies cinema mode
                    // even when it is already on.
                    if (isClick)
                    {
                        isClick = false;
                        if (isShowCinema)
                        {
                            return;
                        }
                    }
                    isShowCinema = true;
                    GameObject.Find("CorrectionPrompt").transform.localScale = new Vector3(0, 0, 0);
                    ChangeButtonState();
                    ExecuteVoid(isShowCinema);
                    saveVideoFun();
                    break;
                case "ControlVoidButton":
                    if (isClick)
                    {
                        isClick = false;
                        if (!isShowCinema)
                        {
                            return;
                        }
                    }
                    isShowCinema = false;
                    ChangeButtonState();
                    ExecuteVoid(isShowCinema);
                    saveVideoFun();
                    break;
                case "Sphere":
                    sphereClickCall();
                    GameObject.Find("CorrectionPrompt").transform.localScale = new Vector3(0, 0, 0);
                    break;
                default:
                    break;
            }
        }
        // Set even when the name matched no case.
        isClicked = true;
    }

    /// <summary>
    /// Acts only in void mode. The screens move to the ScreenLTag and ScreenTag anchors, and the
    /// control root and external UI move to Target. With rotation on, Screen also takes
    /// ScreenLTag's pose, and both panels are turned 180 degrees about forward after copying.
    /// </summary>
    public void sphereClickCall()
    {
        if (!isShowCinema)
        {
            if (!Global.isRotation)
            {
                screenL.transform.position = screenLTag.transform.position;

                screenR.transform.position = screenLTag.transform.position;
                screen.transform.position = screenTag.transform.position;
                playerGtrlRoot.transform.position = tag.transform.position;
                externalControlUI.transform.position = tag.transform.position;

                screenL.transform.rotation = screenLTag.transform.rotation;
                screenR.transform.rotation = screenLTag.transform.rotation;
                screen.transform.rotation = screenTag.transform.rotation;
                playerGtrlRoot.transform.rotation = tag.transform.rotation;
                externalControlUI.transform.rotation = tag.transform.rotation;
            }
            else
            {
                screenL.transform.position = screenLTag.transform.position;

                screenR.transform.position = screenLTag.transform.position;
                screen.transform.position = screenLTag.transform.position;
                playerGtrlRoot.transform.position = tag.transform.position;
                externalControlUI.transform.position = tag.transform.position;

                screenL.transform.rotation = screenLTag.transform.rotation;
                screenR.transform.rotation = screenLTag.transform.rotation;
                screen.transform.rotation = screenLTag.transform.rotation;

                playerGtrlRoot.transform.rotation = tag.transform.rotation;
                playerGtrlRoot.transform.Rotate(Vector3.forward * 180);
                externalControlUI.transform.rotation = tag.transform.rotation;
                externalControlUI.transform.Rotate(Vector3.forward * 180);
            }


        }
    }

    /// 
    /// 影院功能的实现
    /// 
    ///
    public void ExecuteVoid(bool isShowCinema)
    {
        if (Global.loadName.Equals("Cinema"))
        {
            if (isShowCinema)
            {
                cinema.SetActive(true);
                screenL.transform.position = originalScreenLPosition;

                screenR.transform.position = originalScreenLPosition;
                screen.transform.position = originalScreenPosition;
                playerGtrlRoot.transform.position = new Vector3(0, 0, 0);
                externalControlUI.transform.position = new Vector3(0, 0, 0);

                screenL.transform.rotation = originalScreenLRotation;
                screenR.transform.rotation = originalScreenLRotation;
                screen.transform.rotation = originalScreenRotation;
                playerGtrlRoot.transform.rotation = Quaternion.Euler(0, 0, 0);
                externalControlUI.transform.rotation = Quaternion.Euler(0, 0, 0);
                Cardboard.SDK.Recenter();

            }
            else
            {
                cinema.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Applies saved values without saving them again. The flags are set first because
    /// ChangeButtonState, ExecuteVoid and ChangeScreenFun all read them.
    /// </summary>
    private void changFunByUser(bool subtitle, bool normalScreen, bool cinema)
    {
        isShowSubtitle = subtitle;
        isShowNormalScreen = normalScreen;
        isShowCinema = cinema;

        ChangeButtonState();
        ExecuteVoid(isShowCinema);
        ChangeScreenFun(isShowNormalScreen);
    }

    /// <summary>
    /// 记录当前的功能设置
    /// </summary>
    private void saveVideoFun()
    {
        // Concatenating a bool with "" yields "True" or "False", passed in the order normal
        // screen, cinema, subtitle.
        CallAndroidUtil.Call("com.miritra.rgbvr.SaveFunModeUnity", "setPlayerMode", Global.path, isShowNormalScreen + "", isShowCinema + "", isShowSubtitle + "");
    }

    /// <summary>
    /// 获取设置播放功能
    /// </summary>
    /// <returns></returns>
    private VideoPlayerMode getVideoFun()
    {
        // The Java side's result is compared with the literal string "null" to detect that nothing
        // is saved; any other string is parsed as JSON into a VideoPlayerMode.
        string vpmStr = CallAndroidUtil.Call<string>("com.miritra.rgbvr.SaveFunModeUnity", "getPlayerFunMode", Global.path);
        if (vpmStr != "null")
        {
            VideoPlayerMode vpm = JsonMapper.ToObject<VideoPlayerMode>(vpmStr);
            return vpm;
        }
        return null;
    }
}
