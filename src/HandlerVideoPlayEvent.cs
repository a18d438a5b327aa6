/*
 * Plays the video named by Global.path on a gaze-driven VR screen and shows or hides a control
 * panel over it. Each control object carries its own instance of this component, and
 * HandlerEventEnter, HandlerEventSelect and HandlerEventExit act by the name of that object. The
 * player, the panel objects and flags such as isShowCtr, isPause, is360Mode and timeCount are
 * static, so every instance shares them. OnEnterCallBack starts a dwell, FixedUpdate grows the
 * cursor ring each step and fires HandlerEventSelect when the ring is full, and OnExitCallBack
 * records a leave that FixedUpdate accepts only after the pointer has moved away. Volume and
 * brightness are read and written through a helper Java class on Android and shown as level bars.
 * Start must run findCtrlGameObj before the show, hide and guide methods can use the cached
 * objects.
 */
using UnityEngine;

using LitJson;
using System;


//handle main scene event
public class HandlerVideoPlayEvent : MonoBehaviour
{
    public const string key = "FirstLogInCinema";

    /// <summary>
    /// Dwell progress ring. While a control is gazed, FixedUpdate adds cursorSpeed to its
    /// fillAmount each step, and a full ring (1.0) fires the select. It is static, so every
    /// control's instance drives the same ring.
    /// </summary>
    private static UISprite cursorBg;
    /// <summary>
    /// Cursor dot. hideOrShowPlayCtrUI sets its fillAmount to 1 while the panel is shown and to
    /// 0.001 while it is hidden.
    /// </summary>
    private static UISprite cursorSprite;
    
    /// <summary>
    /// Dwell flag for this control only. HandlerEventEnter sets it for controls that can be
    /// selected. FixedUpdate clears it when the ring fills or when it accepts an exit.
    /// </summary>
    private bool GazeOnTrigger = false;                                   // to record if trigger is gazed

    /// <summary>
    /// Ring growth per FixedUpdate step. At 0.0067 the ring first reaches 1.0 after 150 steps,
    /// because 149 steps give about 0.998.
    /// </summary>
    public static float cursorSpeed = 0.0067f;

    /// <summary>
    /// Shared media player, taken from the ScreenL object in Start. Start also redoes its setup
    /// when this compares equal to null, as a Unity object destroyed with the last scene does, so
    /// each newly loaded scene gets its own player.
    /// </summary>
    private static MediaPlayerCtrlEx player;
    /// <summary>
    /// Gaze pointer object. Its world position feeds the exit-distance check, the slider percent
    /// and the x of the seek label.
    /// </summary>
    static GameObject gazePoint;
    /// <summary>
    /// Start passes this to hideOrShowGuidView to decide whether the first-use guide is shown.
    /// </summary>
    public static bool isFirstLoginCinema = true;

    static GameObject cursor;
    /// <summary>
    /// Shows "position/duration" in the format of millSecondToHourMinuteSecond. FixedUpdate
    /// refreshes it on every step while the panel is shown.
    /// </summary>
    static UILabel durationLabel;
    static GameObject duationObj;
    /// <summary>
    /// Play progress slider. FixedUpdate sets its value to position divided by duration, so during
    /// playback it runs from 0 to 1.
    /// </summary>
    static UISlider playSlider;
    /// <summary>
    /// Set after a slider seek and cleared on the next FixedUpdate step while the panel is shown.
    /// </summary>
    bool isSetSlider = false;
    /// <summary>
    /// True from OnExitCallBack until FixedUpdate accepts the exit, which needs a move of more than
    /// 0.1 from gazeExitPosition, or until a new OnEnterCallBack clears it.
    /// </summary>
    bool isExit = false;                                                //to judge wheater the gazepoint is exited
    /// <summary>
    /// Set by HandlerEventEnter when the gazed button already stands for the active mode or layout.
    /// In that case no dwell starts, and FixedUpdate skips exit handling for this instance.
    /// </summary>
    bool isSelectSameObj = false;//is select the same object
    /// <summary>
    /// Target of a slider seek in milliseconds: the duration times the slider percent.
    /// </summary>
    int newPos;   // a new time when to select another video time according to the sliders value
    int currentPercent;

    /// <summary>
    /// Whether the 360 view is active. The 360 on and off buttons set it and the back button clears
    /// it. It decides where OnScreenClick puts the control root and which 360 button reacts to
    /// gaze.
    /// </summary>
    private static bool is360Mode = false;//is aroud mode
    private static int playType;
    /// <summary>
    /// Shared flag for a visible control panel. FixedUpdate does its per-step work only while this
    /// is true, and only hideOrShowPlayCtrUI(true) sets it.
    /// </summary>
    public static bool isShowCtr = false;
    /// <summary>
    /// Gaze pointer position captured by OnExitCallBack. FixedUpdate compares only its x and y.
    /// </summary>
    private Vector3 gazeExitPosition = new Vector3();//record exit pos

    /// <summary>
    /// Shared pause state, true after the play button paused the video. It picks the play or pause
    /// sprite, and the scene-changing buttons and Start clear it.
    /// </summary>
    private static bool isPause = false;//is play
    /// <summary>
    /// Steps since the panel was last shown or a control was last dwelled on. Above 3280 the panel
    /// hides itself. It is static, so each instance running FixedUpdate adds one per step.
    /// </summary>
    private static int timeCount = 0;//time count 

    /// <summary>
    /// Scene light intensity saved when the panel hides. It is restored when the panel shows, but
    /// only if the saved value is above 0.
    /// </summary>
    private static float lightIntensity;

    static bool isFirst = true;

    /// <summary>
    /// Playback position in milliseconds. The layout buttons save it before switching layout and
    /// then pass it to SeekTo.
    /// </summary>
    private static int seek = 0;

    /// <summary>
    /// Control panel root. In 360 mode OnScreenClick moves it to the pose of
    /// CardboardMain/Head/360Tag.
    /// </summary>
    private static GameObject playerCtrlRoot;
    private static GameObject aroundTag;
    /// <summary>
    /// Right screen. While the panel is shown the two screens sit on the Util and Default layers;
    /// when it hides they go back to Left and Right.
    /// </summary>
    private static GameObject screenL;
    private static GameObject screenR;

    /// <summary>
    /// Brightness bar segments. initBrightnessUI finds them again on each call before painting
    /// them.
    /// </summary>
    private static GameObject brightnessLevel8;
    private static GameObject brightnessLevel7;
    private static GameObject brightnessLevel6;
    private static GameObject brightnessLevel5;
    private static GameObject brightnessLevel4;
    private static GameObject brightnessLevel3;
    private static GameObject brightnessLevel2;
    private static GameObject brightnessLevel1;

    /// <summary>
    /// Volume bar segments. Start finds them once and initSoundUI paints them.
    /// </summary>
    private static GameObject soundLevel10;
    private static GameObject soundLevel9;
    private static GameObject soundLevel8;
    private static GameObject soundLevel7;
    private static GameObject soundLevel6;
    private static GameObject soundLevel5;
    private static GameObject soundLevel4;
    private static GameObject soundLevel3;
    private static GameObject soundLevel2;
    private static GameObject soundLevel1;

    /// <summary>
    /// Panel objects found by findCtrlGameObj. hideOrShowPlayCtrUI switches them on and off
    /// together.
    /// </summary>
    private static GameObject mCtrlPlane;
    private static GameObject mUIRootSlider;
    private static GameObject mUIRootDurationLabel;
    private static GameObject mUIRootVideoSeekLabel;
    private static GameObject mUIRootVideoNameLabel;
    private static GameObject mUIRootBackButton;
    private static GameObject mUIRootPlayVideo;
    private static GameObject mPlaneModeBg;
    private static GameObject mPlaneLayoutBg;
    private static GameObject mUIRoot360ModeOn;
    private static GameObject mUIRoot360ModeOff;
    private static GameObject mUIRootDefaultLayout;
    private static GameObject mUIRootTopDownLayout;
    private static GameObject mUIRootLeftRightLayout;
    private static GameObject mUIRootBrightnessIncrease;
    private static GameObject mUIRootBrightnessLevel8;
    private static GameObject mUIRootBrightnessLevel7;
    private static GameObject mUIRootBrightnessLevel6;
    private static GameObject mUIRootBrightnessLevel5;
    private static GameObject mUIRootBrightnessLevel4;
    private static GameObject mUIRootBrightnessLevel3;
    private static GameObject mUIRootBrightnessLevel2;
    private static GameObject mUIRootBrightnessLevel1;
    private static GameObject mUIRootBrightnessReduce;
    private static GameObject mUIRootSoundIncrease;
    private static GameObject mUIRootSoundLevel10;
    private static GameObject mUIRootSoundLevel9;
    private static GameObject mUIRootSoundLevel8;
    private static GameObject mUIRootSoundLevel7;
    private static GameObject mUIRootSoundLevel6;
    private static GameObject mUIRootSoundLevel5;
    private static GameObject mUIRootSoundLevel4;
    private static GameObject mUIRootSoundLevel3;
    private static GameObject mUIRootSoundLevel2;
    private static GameObject mUIRootSoundLevel1;
    private static GameObject mUIRootSoundReduce;
    private static GameObject mUIRootChangeScreen;
    private static GameObject mPlaneChange;

    /// <summary>
    /// First-use guide objects. hideOrShowGuidView shows or hides them together.
    /// </summary>
    private static GameObject mUIRootGuidDefault;
    private static GameObject mUIRootGuidTopDown;
    private static GameObject mUIRootGuidLeftRight;
    private static GameObject mUIRootGuid360On;
    private static GameObject mUIRootGuid360Off;
    private static GameObject mUIRootGuidNormalAndFull;
    private static GameObject mUIRootGuidKuoHao1;
    private static GameObject mUIRootGuidKuoHao2;
    private static GameObject mUIRootGuidKuoHao1Prompt1;
    private static GameObject mUIRootGuidKuoHao1Prompt2;
    private static GameObject mUIRootGuidKuoHao2Prompt;
    private static GameObject mUIRootGuidIKnow;
    private static GameObject mUIRootGuidMask;

    /// <summary>
    /// Unity calls this once per instance. The guarded setup caches scene objects, loads
    /// Global.path into the player, fills the video name label, resets the slider and marks the
    /// layout button that matches MediaPlayerCtrlEx.playType.
    /// </summary>
    void Start()
    {
        // isFirst is static and shared by every instance of this component. Only the first
        // instance whose Start runs finds the scene objects, loads the video and sets the layout
        // sprites. Hiding the panel, leaving for the file list or switching 360 mode sets it back
        // to true, so the next Start does the whole setup again; so does a new scene, whose
        // player is not the last scene's (the back key and the view-mode buttons leave it false).
        if (isFirst || player == null)
        {
            isFirst = false;
            // A new scene starts with the panel hidden and the video playing, also when the back
            // key or a view-mode button left the last scene with the panel shown or paused.
            isShowCtr = false;
            isPause = false;

            //find the main screen's left and right object
            screenL = GameObject.Find("ScreenL");
            screenR = GameObject.Find("ScreenR");

            playerCtrlRoot = GameObject.Find("PlayerCtrlRoot");
            aroundTag = GameObject.Find("CardboardMain/Head/360Tag");

            // findCtrlGameObj must come before hideOrShowGuidView, which does nothing while the
            // guide objects are still null.
            findCtrlGameObj();
            hideOrShowGuidView(isFirstLoginCinema);

            /******init the controller UI*******/     
            //init sound
            soundLevel10 = GameObject.Find("ControlSoundLevel10");
            soundLevel9 = GameObject.Find("ControlSoundLevel9");
            soundLevel8 = GameObject.Find("ControlSoundLevel8");
            soundLevel7 = GameObject.Find("ControlSoundLevel7");
            soundLevel6 = GameObject.Find("ControlSoundLevel6");
            soundLevel5 = GameObject.Find("ControlSoundLevel5");
            soundLevel4 = GameObject.Find("ControlSoundLevel4");
            soundLevel3 = GameObject.Find("ControlSoundLevel3");
            soundLevel2 = GameObject.Find("ControlSoundLevel2");
            soundLevel1 = GameObject.Find("ControlSoundLevel1");

            //init brightness
            brightnessLevel8 = GameObject.Find("ControlBrightnessLevel8");
            brightnessLevel7 = GameObject.Find("ControlBrightnessLevel7");
            brightnessLevel6 = GameObject.Find("ControlBrightnessLevel6");
            brightnessLevel5 = GameObject.Find("ControlBrightnessLevel5");
            brightnessLevel4 = GameObject.Find("ControlBrightnessLevel4");
            brightnessLevel3 = GameObject.Find("ControlBrightnessLevel3");
            brightnessLevel2 = GameObject.Find("ControlBrightnessLevel2");
            brightnessLevel1 = GameObject.Find("ControlBrightnessLevel1");
            /******init the controller UI end*******/

            player = GameObject.Find("ScreenL").GetComponent<MediaPlayerCtrlEx>();
            player.Load(Global.path);
            GazeOnTrigger = false;

            gazePoint = GameObject.Find("GazePointer");

            // GameObject.Find returns only active objects, so these labels and the slider must be
            // active now, or GetComponent is called on null and throws.
            GameObject durationObj = GameObject.Find("UIRootDurationLabel/Container/Label");
            durationLabel = durationObj.GetComponent<UILabel>();

            UILabel videoNameLabel = GameObject.Find("UIRootVideoNameLabel/Container/Label").GetComponent<UILabel>();

            // The name is the text after the last '/', or the whole path when there is none,
            // because LastIndexOf then gives -1. A name longer than 30 characters is cut to 30 and
            // "..." is added, so a 34-character name shows as 33 characters. A null path shows an
            // empty label.
            string videoName = string.Empty;
            if (Global.path != null)
            {
                int index = Global.path.LastIndexOf('/');
                videoName = Global.path.Substring(index + 1);

                if (videoName.Length > 30)
                {
                    videoName = videoName.Substring(0, 30);
                    videoName += "...";
                }

            }
            videoNameLabel.text = videoName;

            GameObject sliderObj = GameObject.Find("UIRootSlider/ControlPlayerSlider");
            playSlider = sliderObj.GetComponent<UISlider>();
            // The slider starts at 0. FixedUpdate takes it over once the panel is shown.
            playSlider.value = 0;

            // For the current layout, its Front sprite gets fillAmount 1 and its button the "1"
            // sprite; the other two get 0 and "2".
            if (MediaPlayerCtrlEx.PLAY_MODE_DEFAULT == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 1;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;

                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout1";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";

            }

            // BT shares the top-down button with TB. In the next block RL shares the left-right
            // button with LR. A play type that matches none of these leaves the sprites as they
            // are.
            if (MediaPlayerCtrlEx.PLAY_MODE_BT == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_TB == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 1;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;

                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout1";
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";

            }

            if (MediaPlayerCtrlEx.PLAY_MODE_LR == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_RL == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 1;

                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout1";

            }
        }
    }

    /// <summary>
    /// Caches the cursor sprites and every panel and guide object by name, and empties the ring.
    /// GameObject.Find skips inactive objects, so an object hidden at this point is cached as null.
    /// Later code checks for null only on the change-screen pair and, through mUIRootGuidDefault,
    /// on the guide.
    /// </summary>
    private void findCtrlGameObj()
    {
        cursor = GameObject.Find("UIRootCursor");
        cursorBg = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        cursorBg.fillAmount = 0.000f;

        cursorSprite = GameObject.Find("UIRootCursor/Sprite").GetComponent<UISprite>();
        // The dot starts at 0.001, the same value hideOrShowPlayCtrUI(false) uses for a hidden
        // panel.
        cursorSprite.fillAmount = 0.001f;

        mCtrlPlane = GameObject.Find("CtrlPlane");
        mUIRootSlider = GameObject.Find("UIRootSlider");
        mUIRootDurationLabel = GameObject.Find("UIRootDurationLabel");
        mUIRootVideoSeekLabel = GameObject.Find("UIRootVideoSeekLabel");
        mUIRootVideoNameLabel = GameObject.Find("UIRootVideoNameLabel");
        mUIRootBackButton = GameObject.Find("UIRootBackButton");
        mUIRootPlayVideo = GameObject.Find("UIRootPlayVideo");
        mPlaneModeBg = GameObject.Find("PlaneModeBg");
        mPlaneLayoutBg = GameObject.Find("PlaneLayoutBg");
        mUIRoot360ModeOn = GameObject.Find("UIRoot360ModeOn");
        mUIRoot360ModeOff = GameObject.Find("UIRoot360ModeOff");
        mUIRootDefaultLayout = GameObject.Find("UIRootDefaultLayout");
        mUIRootTopDownLayout = GameObject.Find("UIRootTopDownLayout");
        mUIRootLeftRightLayout = GameObject.Find("UIRootLeftRightLayout");
        mUIRootBrightnessIncrease = GameObject.Find("UIRootBrightnessIncrease");
        mUIRootBrightnessLevel8 = GameObject.Find("UIRootBrightnessLevel8");
        mUIRootBrightnessLevel7 = GameObject.Find("UIRootBrightnessLevel7");
        mUIRootBrightnessLevel6 = GameObject.Find("UIRootBrightnessLevel6");
        mUIRootBrightnessLevel5 = GameObject.Find("UIRootBrightnessLevel5");
        mUIRootBrightnessLevel4 = GameObject.Find("UIRootBrightnessLevel4");
        mUIRootBrightnessLevel3 = GameObject.Find("UIRootBrightnessLevel3");
        mUIRootBrightnessLevel2 = GameObject.Find("UIRootBrightnessLevel2");
        mUIRootBrightnessLevel1 = GameObject.Find("UIRootBrightnessLevel1");
        mUIRootBrightnessReduce = GameObject.Find("UIRootBrightnessReduce");
        mUIRootSoundIncrease = GameObject.Find("UIRootSoundIncrease");
        mUIRootSoundLevel10 = GameObject.Find("UIRootSoundLevel10");
        mUIRootSoundLevel9 = GameObject.Find("UIRootSoundLevel9");
        mUIRootSoundLevel8 = GameObject.Find("UIRootSoundLevel8");
        mUIRootSoundLevel7 = GameObject.Find("UIRootSoundLevel7");
        mUIRootSoundLevel6 = GameObject.Find("UIRootSoundLevel6");
        mUIRootSoundLevel5 = GameObject.Find("UIRootSoundLevel5");
        mUIRootSoundLevel4 = GameObject.Find("UIRootSoundLevel4");
        mUIRootSoundLevel3 = GameObject.Find("UIRootSoundLevel3");
        mUIRootSoundLevel2 = GameObject.Find("UIRootSoundLevel2");
        mUIRootSoundLevel1 = GameObject.Find("UIRootSoundLevel1");
        mUIRootSoundReduce = GameObject.Find("UIRootSoundReduce");
        mUIRootChangeScreen = GameObject.Find("UIRootChangeScreen");
        mPlaneChange = GameObject.Find("PlaneChange");

        mUIRootGuidDefault = GameObject.Find("UIRootGuidDefault");
        mUIRootGuidTopDown = GameObject.Find("UIRootGuidTopDown");
        mUIRootGuidLeftRight = GameObject.Find("UIRootGuidLeftRight");
        mUIRootGuid360On = GameObject.Find("UIRootGuid360On");        
        mUIRootGuid360Off = GameObject.Find("UIRootGuid360Off");
        mUIRootGuidNormalAndFull = GameObject.Find("UIRootGuidNormalAndFull");
        mUIRootGuidKuoHao1 = GameObject.Find("UIRootGuidKuoHao1");
        mUIRootGuidKuoHao2 = GameObject.Find("UIRootGuidKuoHao2");
        mUIRootGuidKuoHao1Prompt1 = GameObject.Find("UIRootGuidKuoHao1Prompt1");
        mUIRootGuidKuoHao1Prompt2 = GameObject.Find("UIRootGuidKuoHao1Prompt2");
        mUIRootGuidKuoHao2Prompt = GameObject.Find("UIRootGuidKuoHao2Prompt");
        mUIRootGuidIKnow = GameObject.Find("UIRootGuidIKnow");
        mUIRootGuidMask = GameObject.Find("UIRootGuidMask");
    }

    /// <summary>
    /// Runs every physics step on every instance. It handles the Android back and home keys. While
    /// the panel is shown it also refreshes the time and slider, grows the dwell ring, settles
    /// pending gaze exits and counts toward auto-hide.
    /// </summary>
    void FixedUpdate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            // Unity reports the Android back key as Escape. This returns to the FileChoose scene
            // without the flag resets and UnLoad that the back button does.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Global.loadName = "FileChoose";
                SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
            }

            // The Home key quits the application.
            if (Input.GetKeyDown(KeyCode.Home))
            {
                Application.Quit();
            }
        }

        // Everything below runs only with the panel shown, so a hidden panel freezes the ring, the
        // exit check and the auto-hide count.
        if (isShowCtr)
        {
            // Example: position 65000 and duration 3725000 show "00:01:05/01:02:05".
            durationLabel.text = millSecondToHourMinuteSecond(player.GetSeekPosition()) + "/" + millSecondToHourMinuteSecond(player.GetDuration());
            // Multiplying by 1f makes the division floating point. Integer division would give 0
            // until the video ends.
            float playerValue = (player.GetSeekPosition() * 1f) / player.GetDuration();

            if (isSetSlider)
            {
                isSetSlider = false;
            }
            playSlider.value = playerValue;

            // While this control is gazed, each step resets the auto-hide count and grows the
            // ring. At 1.0 the ring empties, dwell stops and HandlerEventSelect acts for this
            // control. The brightness and sound controls set GazeOnTrigger again inside
            // HandlerEventSelect, so a held gaze steps them again each time the ring refills.
            if (GazeOnTrigger)
            {
                timeCount = 0;
                cursorBg.fillAmount += cursorSpeed;
                if (cursorBg.fillAmount >= 1.0f)
                {
                    cursorBg.fillAmount = 0.000f;
                    GazeOnTrigger = false;
                    HandlerEventSelect();
                }

            }

            // An exit is accepted only once the pointer is more than 0.1 from where it left,
            // measured in x and y. Example: exit at (0, 0) and pointer now at (0.06, 0.08) gives
            // exactly 0.1, so dwell keeps running as if the gaze never left. At (0.09, 0.08) the
            // distance is about 0.12, so the exit is handled.
            if (isExit && !isSelectSameObj)
            {
                Vector3 currentPos = gazePoint.transform.position;
                float distance = Mathf.Sqrt((currentPos.x - gazeExitPosition.x) * (currentPos.x - gazeExitPosition.x)
                            + (currentPos.y - gazeExitPosition.y) * (currentPos.y - gazeExitPosition.y));
                if (distance > 0.1)
                {
                    // An accepted exit stops dwell, empties the ring, restores the normal sprite
                    // in HandlerEventExit and clears the pending exit.
                    GazeOnTrigger = false;
                    cursorBg.fillAmount = 0.000f;
                    HandlerEventExit();
                    isExit = false;
                }
                else
                {
                    // Still inside the 0.1 radius: dwell goes on and the exit stays pending, so
                    // the check repeats on the next step.
                    GazeOnTrigger = true;
                    isExit = true;
                }

            }

            // After 3280 steps with no show and no dwell, the panel hides the same way as
            // OnScreenClick's hide branch, including setting isFirst.
            timeCount++;
            if (timeCount > 3280)
            {
                hideOrShowPlayCtrUI(false);
                screenL.layer = LayerMask.NameToLayer("Left");
                screenR.layer = LayerMask.NameToLayer("Right");
                isShowCtr = false;

                isFirst = true;
            }
        }


    }

    /// <summary>
    /// Toggles the panel. Showing resets the auto-hide count, moves the screens to the Util and
    /// Default layers and, in 360 mode, puts the control root at the pose of the 360 tag. The show
    /// branch relies on hideOrShowPlayCtrUI(true) to set isShowCtr, while the hide branch restores
    /// the Left and Right layers and clears isShowCtr itself.
    /// </summary>
    public void OnScreenClick()
    {
        if (!isShowCtr)
        {
            timeCount = 0;
            hideOrShowPlayCtrUI(true);
            screenL.layer = LayerMask.NameToLayer("Util");
            screenR.layer = LayerMask.NameToLayer("Default");

            if (is360Mode)
            {
                // The panel root takes both position and rotation from the tag under the Cardboard
                // head, so it opens where that tag is at the moment of the click.
                playerCtrlRoot.transform.position = aroundTag.transform.position;
                playerCtrlRoot.transform.rotation = aroundTag.transform.rotation;
            }

        }
        else
        {
            screenL.layer = LayerMask.NameToLayer("Left");
            screenR.layer = LayerMask.NameToLayer("Right");
            hideOrShowPlayCtrUI(false);
            isShowCtr = false;

            isFirst = true;
        }
    }

    /// <summary>
    /// Shows or hides every cached panel object at once. On show it also restores the scene light,
    /// marks the current layout and the play or pause sprite, sets isShowCtr, and reads system
    /// volume and brightness to paint the bars. On hide it saves and darkens the scene light. If
    /// any cached object other than the change-screen pair is null, SetActive throws here.
    /// </summary>
    private void hideOrShowPlayCtrUI(bool isShow)
    {
        if (isShow)
        {
            // Shown: ring empty and dot full. Hidden: both at 0.001.
            cursorBg.fillAmount = 0.000f;
            cursorSprite.fillAmount = 1f;
        }
        else
        {
            cursorBg.fillAmount = 0.001f;
            cursorSprite.fillAmount = 0.001f;
        }

        mCtrlPlane.SetActive(isShow);
        mUIRootSlider.SetActive(isShow);
        mUIRootDurationLabel.SetActive(isShow);
        mUIRootVideoNameLabel.SetActive(isShow);
        mUIRootBackButton.SetActive(isShow);
        mUIRootPlayVideo.SetActive(isShow);
        mPlaneModeBg.SetActive(isShow);
        mPlaneLayoutBg.SetActive(isShow);
        mUIRoot360ModeOn.SetActive(isShow);
        mUIRoot360ModeOff.SetActive(isShow);
        mUIRootDefaultLayout.SetActive(isShow);
        mUIRootTopDownLayout.SetActive(isShow);
        mUIRootLeftRightLayout.SetActive(isShow);
        mUIRootBrightnessIncrease.SetActive(isShow);
        mUIRootBrightnessLevel8.SetActive(isShow);
        mUIRootBrightnessLevel7.SetActive(isShow);
        mUIRootBrightnessLevel6.SetActive(isShow);
        mUIRootBrightnessLevel5.SetActive(isShow);
        mUIRootBrightnessLevel4.SetActive(isShow);
        mUIRootBrightnessLevel3.SetActive(isShow);
        mUIRootBrightnessLevel2.SetActive(isShow);
        mUIRootBrightnessLevel1.SetActive(isShow);
        mUIRootBrightnessReduce.SetActive(isShow);
        mUIRootSoundIncrease.SetActive(isShow);
        mUIRootSoundLevel10.SetActive(isShow);
        mUIRootSoundLevel9.SetActive(isShow);
        mUIRootSoundLevel8.SetActive(isShow);
        mUIRootSoundLevel7.SetActive(isShow);
        mUIRootSoundLevel6.SetActive(isShow);
        mUIRootSoundLevel5.SetActive(isShow);
        mUIRootSoundLevel4.SetActive(isShow);
        mUIRootSoundLevel3.SetActive(isShow);
        mUIRootSoundLevel2.SetActive(isShow);
        mUIRootSoundLevel1.SetActive(isShow);
        mUIRootSoundReduce.SetActive(isShow);

        // The change-screen button is optional. The pair is toggled only when it was found.
        if (mUIRootChangeScreen != null)
        {
            mUIRootChangeScreen.SetActive(isShow);
            mPlaneChange.SetActive(isShow);
        }

        // The seek label stays hidden either way. HandlerEventEnter shows it only while the slider
        // is gazed.
        mUIRootVideoSeekLabel.SetActive(false);

        // The light is looked up by the name Dlight on every call. If none is found, only the
        // light steps are skipped.
        GameObject sceneLight = GameObject.Find("Dlight");

        if (isShow)
        {
            //show light again, once a hide has saved its intensity
            if (sceneLight != null && lightIntensity > 0)
            {
                sceneLight.GetComponent<Light>().intensity = lightIntensity;
            }
            // Same layout marking as in Start, done on every show so the buttons match
            // MediaPlayerCtrlEx.playType each time the panel opens.
            if (MediaPlayerCtrlEx.PLAY_MODE_DEFAULT == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 1;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;

                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout1";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";

            }
            else if (MediaPlayerCtrlEx.PLAY_MODE_LR == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_RL == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 1;

                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout1";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";

            }
            else if (MediaPlayerCtrlEx.PLAY_MODE_TB == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_BT == MediaPlayerCtrlEx.playType)
            {
                GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;
                GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 1;

                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout1";
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";
            }

            isShowCtr = true;
            // The sprite names the action the button would take: play while paused, pause while
            // playing.
            if (isPause)
            {
                GameObject.Find("ControlPlayVideoButton").GetComponent<UISprite>().spriteName = "play_normal";
            }
            else
            {
                GameObject.Find("ControlPlayVideoButton").GetComponent<UISprite>().spriteName = "pause_normal";
            }

            // Each show reads volume and brightness from Android through the helper Java class, so
            // the bars follow changes made outside this panel.
            int soundCurrentValue = getCurrentSoundValue();
            int soundMaxValue = getMaxSoundValue();

            int brightnessValue = getScreenBrightness();
            initBrightnessUI(brightnessValue);
            initSoundUI(soundCurrentValue);
        }
        else
        {
            //hide light
            if (sceneLight != null)
            {
                // The scene light's intensity is saved in the static lightIntensity before it is
                // set to 0; the next show puts it back.
                lightIntensity = sceneLight.GetComponent<Light>().intensity;
                sceneLight.GetComponent<Light>().intensity = 0;
            }
        }
    }

    /// <summary>
    /// Formats milliseconds as HH:MM:SS, padding each field below 10 with a leading zero. Fractions
    /// of a second are dropped, and hours of 100 or more print all their digits. Example: 3725000
    /// gives 3725 seconds, then 62 minutes and 5 seconds, then 1 hour and 2 minutes, so "01:02:05".
    /// </summary>
    private string millSecondToHourMinuteSecond(int millSecond)
    {
        string formatedTime = string.Empty;
        int hour = 0;
        int minute = 0;
        int second = 0;
        second = millSecond / 1000;

        // The carries run only when needed. Below 60 seconds, minute and hour stay 0, so 59999
        // gives "00:00:59".
        if (second >= 60)
        {
            minute = second / 60;
            second = second % 60;
        }

        if (minute >= 60)
        {
            hour = minute / 60;
            minute = minute % 60;
        }

        // The four-way nesting only chooses where a "0" pad goes. Hours below 10 get a leading
        // zero, and minutes and seconds each get one below 10.
        if (hour < 10)
        {
            if (minute < 10)
            {
                if (second < 10)
                {
                    formatedTime = "0" + hour + ":0" + minute + ":0" + second;
                }
                else {
                    formatedTime = "0" + hour + ":0" + minute + ":" + second;
                }

            }
            else {

                if (second < 10)
                {
                    formatedTime = "0" + hour + ":" + minute + ":0" + second;
                }
                else {
                    formatedTime = "0" + hour + ":" + minute + ":" + second;
                }
            }

        }
        else {

            if (minute < 10)
            {
                if (second < 10)
                {
                    formatedTime = hour + ":0" + minute + ":0" + second;
                }
                else {
                    formatedTime = hour + ":0" + minute + ":" + second;
                }

            }
            else {

                if (second < 10)
                {
                    formatedTime = hour + ":" + minute + ":0" + second;
                }
                else {
                    formatedTime = hour + ":" + minute + ":" + second;
                }
            }

        }

        return formatedTime;
    }

    /// <summary>
    /// Called when the gaze enters this control. It empties the ring, lets HandlerEventEnter decide
    /// whether dwell starts, and clears isExit so that a pending exit from an earlier gaze is
    /// dropped.
    /// </summary>
    public void OnEnterCallBack()
    {
        cursorBg.fillAmount = 0.000f;
        HandlerEventEnter();
        isExit = false;
    }

    /// <summary>
    /// Called when the gaze leaves. It only records the pointer position; FixedUpdate later decides
    /// whether the exit is real, so a small jitter at the edge does not cancel the dwell.
    /// </summary>
    public void OnExitCallBack()
    {
        isExit = true;
        gazeExitPosition = gazePoint.transform.position;
    }
    
    /// <summary>
    /// Runs when the ring fills. Each block compares this object's name with one control and acts
    /// on it. The names are distinct, so at most one block runs. The sound reduce control is
    /// matched by the name ControlSoundReduce, with no "Button".
    /// </summary>
    private void HandlerEventSelect()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();

        // Change screen: Reset, then toggle noChange. The sprite shows wide_normal while noChange
        // is true and normal_normal while it is false, and Resize runs only when noChange became
        // false.
        if (this.gameObject.name.Equals("ControlChangeScreenButton"))
        {
            player.Reset();
            MediaPlayerCtrlEx.noChange = !MediaPlayerCtrlEx.noChange;
            if (MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "wide_normal";
            }

            if (!MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "normal_normal";
            }
            if (!MediaPlayerCtrlEx.noChange)
            {
                player.Resize();
            }
        }

        if (this.gameObject.name.Equals("ControlPlayVideoButton"))
        {
            // Resume when paused and pause when playing. isPause flips after the call, so it
            // matches the new state.
            if (isPause) //need change to play state
            {
                sprite.spriteName = "play_press";
                sprite.spriteName = "pause_normal";
                player.Play();
            }
            else //need change to pause state
            {
                sprite.spriteName = "pause_press";
                sprite.spriteName = "play_normal";
                player.Pause();
            }

            isPause = !isPause;
        }

        //back file choose
        if (this.gameObject.name.Equals("ControlBackButton"))
        {
            isShowCtr = false;

            isFirst = true;
            isPause = false;
            is360Mode = false;
            sprite.spriteName = "back_file_list_press";
            Global.loadName = "FileChoose";
            player.UnLoad();
            SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
        }
        //end back file choose

        //seek video 
        if (this.gameObject.name.Equals("ControlPlayerSlider"))
        {
            // Seek: the duration times the gaze percent. Example: 120000 ms and 0.25 give 30000. A
            // pointer beyond the trigger's ends gives a percent outside 0..1 and a target outside
            // the video.
            float newPositionValue = getSliderPercent();
            newPos = (int)(player.GetDuration() * newPositionValue);
            player.SeekTo(newPos);

            isSetSlider = true;
        }
        //end video
        
        //change brightness start
        if (this.gameObject.name.Equals("ControlBrightnessIncreaseButton"))
        {
            // Brightness uses 8 levels of 31. Example: 100 reads as level 4 because 100 / 31 is 3
            // with a remainder, rises to 5 and is set to 155. Level 8 stays at 8 and is set to
            // 248.
            int brightnessValue = getScreenBrightness();

            int brightnessLevel = getBrightnessLevelByCurrentValue(brightnessValue);

            if (brightnessLevel < 8)
            {
                brightnessLevel++;
            }
            int brightnessSettingValue = getBrightnessSetValueByCurrentLevel(brightnessLevel);

            setScreenBrightness(brightnessSettingValue);
            // The bar is painted from the value just written, not read back from Android.
            initBrightnessUI(brightnessSettingValue);

            sprite.spriteName = "brightness_increase_press";
            // Dwell is re-armed and isSelectSameObj cleared, so a held gaze keeps stepping each
            // time the ring fills.
            GazeOnTrigger = true;
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlBrightnessReduceButton"))
        {
            int brightnessValue = getScreenBrightness();

            int brightnessLevel = getBrightnessLevelByCurrentValue(brightnessValue);

            // Level 0 stays at 0 and sets brightness 0.
            if (brightnessLevel > 0)
            {
                brightnessLevel--;
            }
            int brightnessSettingValue = getBrightnessSetValueByCurrentLevel(brightnessLevel);

            setScreenBrightness(brightnessSettingValue);
            initBrightnessUI(brightnessSettingValue);

            sprite.spriteName = "brightness_reduce_press";
            GazeOnTrigger = true;
            isSelectSameObj = false;
        }
        // end change brightness

        if (this.gameObject.name.Equals("ControlSoundIncreaseButton"))
        {
            // Volume uses levels 0 to 10 in steps of a tenth of the maximum. Example: max 100 and
            // current 35 read as level 4 (rounded up), rise to 5 and set 50. With max 15 the step
            // is 1, so current 7 is level 7 and 8 is set.
            int soundCurrentValue = getCurrentSoundValue();
            int soundMaxValue = getMaxSoundValue();

            int soundLevel = getSoundLevelByCurrentValue(soundMaxValue, soundCurrentValue);

            if (soundLevel < 10)
            {
                soundLevel++; // += 1 increase sound
            }

            int soundSetValue = getSoundValueByCurrentLevel(soundMaxValue, soundLevel);
            setSoundValue(soundSetValue);

            initSoundUI(soundSetValue);
            sprite.spriteName = "sound_increase_press";
            GazeOnTrigger = true;
            isSelectSameObj = false;
        }
        
        if (this.gameObject.name.Equals("ControlSoundReduce"))
        {
            int soundCurrentValue = getCurrentSoundValue();
            int soundMaxValue = getMaxSoundValue();

            int soundLevel = getSoundLevelByCurrentValue(soundMaxValue, soundCurrentValue);

            // Reducing mirrors increasing, with a floor at level 0, which sets volume 0.
            if (soundLevel > 0)
            {
                soundLevel--; // -= 1 reduce sound
            }

            int soundSetValue = getSoundValueByCurrentLevel(soundMaxValue, soundLevel);
            setSoundValue(soundSetValue);

            initSoundUI(soundSetValue);
            sprite.spriteName = "sound_reduce_press";
            GazeOnTrigger = true;
            isSelectSameObj = false;
        }

        //add change mode
        if (this.gameObject.name.Equals("Control360ModeOnButton"))
        {
            // Entering 360 resets the shared flags so the Around scene's Start runs full setup.
            // The play type is then taken from Global.playType or from tags in the path.
            is360Mode = true;
            isShowCtr = false;

            isFirst = true;
            isPause = false;
            if (!Global.existtxt)
            {
                // The tags are tested in this order with a case-sensitive Contains: LR, RL, TB, BT,
                // each giving its play mode, and anything else gives the default. A path holding more
                // than one tag takes the first match. When Global.existtxt is set, Global.playType
                // is used instead of the path.
                if (Global.path.Contains("LR"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_LR;
                }
                else if (Global.path.Contains("RL"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_RL;
                }
                else if (Global.path.Contains("TB"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_TB;
                }
                else if (Global.path.Contains("BT"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_BT;
                }
                else
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_DEFAULT;
                    playType = MediaPlayerCtrlEx.PLAY_MODE_DEFAULT;
                }
            }
            else
            {
                MediaPlayerCtrlEx.playType = Global.playType;
            }

            // The scene change is requested before the 360 button sprites are set. Those updates
            // act on the objects GameObject.Find returns at this moment.
            Global.loadName = "Around";
            SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
            GameObject.Find("Control360ModeOnFront").GetComponent<UISprite>().fillAmount = 1;
            GameObject.Find("Control360ModeOffFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("Control360ModeOffButton").GetComponent<UISprite>().spriteName = "mode360off2";
        }

        if (this.gameObject.name.Equals("Control360ModeOffButton"))
        {
            // Leaving 360 mirrors the branch above, using the same path tags, and loads the Cinema
            // scene.
            is360Mode = false;
            isShowCtr = false;

            isFirst = true;
            isPause = false;
            if (!Global.existtxt)
            {
                if (Global.path.Contains("LR"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_LR;
                }
                else if (Global.path.Contains("RL"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_RL;
                }
                else if (Global.path.Contains("TB"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_TB;
                }
                else if (Global.path.Contains("BT"))
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_BT;
                }
                else
                {
                    MediaPlayerCtrlEx.playType = MediaPlayerCtrlEx.PLAY_MODE_DEFAULT;
                }
            }
            else
            {
                MediaPlayerCtrlEx.playType = Global.playType;
            }

            Global.loadName = "Cinema";
            SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
            GameObject.Find("Control360ModeOnFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("Control360ModeOffFront").GetComponent<UISprite>().fillAmount = 1;
            GameObject.Find("Control360ModeOnButton").GetComponent<UISprite>().spriteName = "mode360on2";
        }
        //end add mode

        if (this.gameObject.name.Equals("ControlDefaultLayoutButton"))
        {
            // Layout switch: save the position, set the play type, restart play, then seek to the
            // saved position, so the video goes on where it was. HandlerEventEnter already gave
            // the gazed button its "1" sprite, so only the other two buttons are reset here.
            seek = player.GetSeekPosition();

            player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_DEFAULT);
            player.Play();
            player.SeekTo(seek);

            GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 1;
            GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;

            GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
            GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";
        }
        if (this.gameObject.name.Equals("ControlLeftRightLayoutButton"))
        {

            seek = player.GetSeekPosition();
            player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_LR);
            player.Play();
            player.SeekTo(seek);

            GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 1;

            GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
            GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";

        }
        if (this.gameObject.name.Equals("ControlTopDownLayoutButton"))
        {

            seek = player.GetSeekPosition();
            player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_TB);
            player.Play();
            player.SeekTo(seek);

            GameObject.Find("ControlDefaultLayoutFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("ControlLeftRightLayoutFront").GetComponent<UISprite>().fillAmount = 0;
            GameObject.Find("ControlTopDownLayoutFront").GetComponent<UISprite>().fillAmount = 1;

            GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";
            GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";

        }

    }

    /// <summary>
    /// Maps the gaze pointer's world x onto the width of this trigger's collider, 0 at the left
    /// edge and 1 at the right. Example: a trigger centred at x 0 with width 2 spans -1..1, and a
    /// pointer at 0.5 gives 1.5 / 2 = 0.75. The returned value comes from gazePoint.
    /// </summary>
    private float getSliderPercent()
    {
        Vector3 slieTriggerPos = this.gameObject.transform.position;
        Vector3 sliderTriggerSize = this.gameObject.GetComponent<Collider>().bounds.size;
        float minPos = 0;
        float maxPos = 0;
        minPos = slieTriggerPos.x - sliderTriggerSize.x / 2;
        maxPos = slieTriggerPos.x + sliderTriggerSize.x / 2;

        CardboardHead head = Camera.main.GetComponent<StereoController>().Head;
        Vector3 target = head.Gaze.GetPoint(1);
        float gazeX = target.x;

        Vector3 gazePointerPos = gazePoint.transform.position;
        gazeX = gazePointerPos.x;

        float percent = (gazeX - minPos) / (maxPos - minPos);
        return percent;

    }

    /// <summary>
    /// Runs when the gaze enters. Each block sets the highlighted sprite for this control and
    /// usually starts dwell by setting GazeOnTrigger and clearing isSelectSameObj. A button that
    /// stands for the mode or layout already active starts no dwell and sets isSelectSameObj
    /// instead.
    /// </summary>
    private void HandlerEventEnter()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();

        // The change-screen sprite follows noChange: wide_select while it is true, normal_select
        // while it is false.
        if (this.gameObject.name.Equals("ControlChangeScreenButton"))
        {
            GazeOnTrigger = true;
            isSelectSameObj = false;
            if (MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "wide_select";
            }

            if (!MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "normal_select";
            }
        }

        // The highlight names the action a select would take: play_select while paused,
        // pause_select while playing.
        if (this.gameObject.name.Equals("ControlPlayVideoButton"))
        {
            if (isPause)
            {
                sprite.spriteName = "play_select";
            }
            else
            {
                sprite.spriteName = "pause_select";
            }

            GazeOnTrigger = true;
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlBackButton"))
        {
            GazeOnTrigger = true;
            sprite.spriteName = "back_file_list_select";
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlBrightnessIncreaseButton"))
        {
            GazeOnTrigger = true;
            sprite.spriteName = "brightness_increase_select";
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlBrightnessReduceButton"))
        {
            GazeOnTrigger = true;
            sprite.spriteName = "brightness_reduce_select";
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlSoundIncreaseButton"))
        {
            GazeOnTrigger = true;
            sprite.spriteName = "sound_increase_select";
            isSelectSameObj = false;
        }

        if (this.gameObject.name.Equals("ControlSoundReduce"))
        {
            GazeOnTrigger = true;
            sprite.spriteName = "sound_reduce_select";
            isSelectSameObj = false;
        }

        // The 360 on button reacts only outside 360 mode, and the off button only inside it. This
        // keeps the active choice from reloading its own scene.
        if (this.gameObject.name.Equals("Control360ModeOnButton"))
        {
            if (!is360Mode)
            {
                GazeOnTrigger = true;
                isSelectSameObj = false;
                GameObject.Find("Control360ModeOnButton").GetComponent<UISprite>().spriteName = "mode360on1";
            }
            else
            {
                GazeOnTrigger = false;
                isSelectSameObj = true;
            }
        }

        if (this.gameObject.name.Equals("Control360ModeOffButton"))
        {
            if (is360Mode)
            {
                GazeOnTrigger = true;
                isSelectSameObj = false;
                GameObject.Find("Control360ModeOffButton").GetComponent<UISprite>().spriteName = "mode360off1";
            }
            else
            {
                GazeOnTrigger = false;
                isSelectSameObj = true;
            }
        }

        if (this.gameObject.name.Equals("ControlDefaultLayoutButton"))
        {
            // In these layout checks, LR or RL counts as left-right and TB or BT as top-down.
            // This matches the values the 360 handlers assign from the path.
            // Gazing at the layout already in use turns dwell off.
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_DEFAULT)
            {
                isSelectSameObj = false;
                GazeOnTrigger = true;
                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout1";
            }
            else {
                isSelectSameObj = true;
                GazeOnTrigger = false;
            }
        }

        if (this.gameObject.name.Equals("ControlLeftRightLayoutButton"))
        {
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_LR && MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_RL)
            {
                isSelectSameObj = false;
                GazeOnTrigger = true;
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout1";
            }
            else {
                GazeOnTrigger = false;
                isSelectSameObj = true;
            }
        }

        if (this.gameObject.name.Equals("ControlTopDownLayoutButton"))
        {
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_TB && MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_BT)
            {
                isSelectSameObj = false;
                GazeOnTrigger = true;
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout1";
            }
            else {
                isSelectSameObj = true;
                GazeOnTrigger = false;
            }
        }

        //for seek
        if (this.gameObject.name.Equals("ControlPlayerSlider"))
        {
            isSelectSameObj = false;
            GazeOnTrigger = true;
            mUIRootVideoSeekLabel.SetActive(true);
            Vector3 seekLabelPosition = mUIRootVideoSeekLabel.transform.position;
            float x = gazePoint.transform.position.x;
            if (x >= mUIRootDurationLabel.transform.position.x)
            {
                x = mUIRootDurationLabel.transform.position.x;
            }
            mUIRootVideoSeekLabel.transform.position = new Vector3(x, seekLabelPosition.y, seekLabelPosition.z);

            //change duaration to seek pos
            GameObject seekLabelObj = GameObject.Find("UIRootVideoSeekLabel/Container/Label");

            // If the label object is not found, the label is shown without new text.
            if (seekLabelObj != null)
            {
                UILabel seekLabel = seekLabelObj.GetComponent<UILabel>();

                float percentage = getSliderPercent();
                int seekPostion = (int)(player.GetDuration() * percentage);
                // The target time is set once here, from the pointer position at entry, with a
                // fixed prefix and suffix around it.
                seekLabel.text = "至" + millSecondToHourMinuteSecond(seekPostion) + "秒";
            }
        }

    }

    /// <summary>
    /// Runs once FixedUpdate accepts an exit and puts back this control's normal sprite. Mode and
    /// layout buttons are put back only when they do not stand for the active choice, so the active
    /// one keeps its "1" look. The slider hides the seek label.
    /// </summary>
    private void HandlerEventExit()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();

        if (this.gameObject.name.Equals("ControlChangeScreenButton"))
        {
            if (MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "wide_normal";
            }

            if (!MediaPlayerCtrlEx.noChange)
            {
                sprite.spriteName = "normal_normal";
            }
        }

        if (this.gameObject.name.Equals("ControlPlayerSlider"))
        {
            mUIRootVideoSeekLabel.SetActive(false);
        }

        if (this.gameObject.name.Equals("ControlPlayVideoButton"))
        {
            if (isPause)
            {
                sprite.spriteName = "play_normal";
            }
            else
            {
                sprite.spriteName = "pause_normal";
            }
        }

        if (this.gameObject.name.Equals("ControlBackButton"))
        {
            sprite.spriteName = "back_file_list_normal";
        }

        if (this.gameObject.name.Equals("ControlBrightnessIncreaseButton"))
        {
            sprite.spriteName = "brightness_increase_normal";
        }

        if (this.gameObject.name.Equals("ControlBrightnessReduceButton"))
        {
            sprite.spriteName = "brightness_reduce_normal";
        }

        if (this.gameObject.name.Equals("ControlSoundIncreaseButton"))
        {
            sprite.spriteName = "sound_increase_normal";
        }

        if (this.gameObject.name.Equals("ControlSoundReduce"))
        {
            sprite.spriteName = "sound_reduce_normal";
        }

        if (this.gameObject.name.Equals("Control360ModeOnButton"))
        {
            if (!is360Mode)
            {
                GameObject.Find("Control360ModeOnButton").GetComponent<UISprite>().spriteName = "mode360on2";
            }
        }

        if (this.gameObject.name.Equals("Control360ModeOffButton"))
        {
            if (is360Mode)
            {
                GameObject.Find("Control360ModeOffButton").GetComponent<UISprite>().spriteName = "mode360off2";
            }
        }

        if (this.gameObject.name.Equals("ControlDefaultLayoutButton"))
        {
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_DEFAULT)
            {
                GameObject.Find("ControlDefaultLayoutButton").GetComponent<UISprite>().spriteName = "default_layout2";
            }
        }

        if (this.gameObject.name.Equals("ControlLeftRightLayoutButton"))
        {
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_LR && MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_RL)
            {
                GameObject.Find("ControlLeftRightLayoutButton").GetComponent<UISprite>().spriteName = "left_right_layout2";
            }
        }

        if (this.gameObject.name.Equals("ControlTopDownLayoutButton"))
        {
            if (MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_TB && MediaPlayerCtrlEx.playType != MediaPlayerCtrlEx.PLAY_MODE_BT)
            {
                GameObject.Find("ControlTopDownLayoutButton").GetComponent<UISprite>().spriteName = "top_down_layout2";
            }
        }
    }

    /// <summary>
    /// Turns a brightness value into a level by rounding up to multiples of 31. Exact multiples
    /// divide straight down, so 0 gives 0 and 62 gives 2. Any value from 1 to 30 gives level 1, and
    /// 70 gives 70 / 31 + 1 = 3.
    /// </summary>
    private int getBrightnessLevelByCurrentValue(int currentBrightnessValue)
    {
        int step = 31;
        int result;
        if (currentBrightnessValue % step == 0)
        {
            result = currentBrightnessValue / step;
        }
        else if (currentBrightnessValue < step)
        {
            result = 1;
        }
        else
        {
            result = currentBrightnessValue / step + 1;
        }
        return result;
    }

    /// <summary>
    /// Converts a whole level back to a brightness value: level 5 gives 155 and level 8 gives 248.
    /// </summary>
    private int getBrightnessSetValueByCurrentLevel(int currentBrightnessLevel)
    {
        return 31 * currentBrightnessLevel;
    }

    /// <summary>
    /// Rounds currentValue up to tenths of maxValue using integer division. Example: max 100 gives
    /// a step of 10, so 40 is level 4 and 35 is also level 4. maxValue must be at least 10, because
    /// a step of 0 makes the % throw DivideByZeroException.
    /// </summary>
    private int getSoundLevelByCurrentValue(int maxValue, int currentValue)
    {
        int result = 0;
        int singleValue = maxValue / 10;
        if (currentValue % singleValue == 0)
        {
            result = currentValue / singleValue;
        }
        else
        {
            result = currentValue / singleValue + 1;
        }

        return result;
    }

    /// <summary>
    /// A level times a tenth of the maximum, both in integers: max 15 and level 10 give 10; max 100
    /// and level 5 give 50.
    /// </summary>
    private int getSoundValueByCurrentLevel(int maxValue, int level)
    {
        int singleValue = maxValue / 10;
        return level * singleValue;
    }

    /// <summary>
    /// Each Android helper gets the UnityPlayer class, takes its currentActivity and calls a static
    /// method of the helper Java class, passing the activity. The using block disposes the
    /// UnityPlayer class wrapper when the call returns.
    /// </summary>
    private int getCurrentSoundValue()
    {
        int currentValue = 0;
        using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jb = new AndroidJavaObject("com.miritra.rgbvr.filechoose.PlayerUtils");
            currentValue = jb.CallStatic<int>("getCurrentSoundValue", jo);
        }

        return currentValue;
    }

    /// <summary>
    /// Maximum volume as the helper reports it. The level code divides it by 10.
    /// </summary>
    private int getMaxSoundValue()
    {
        int maxValue = 0;
        using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jb = new AndroidJavaObject("com.miritra.rgbvr.filechoose.PlayerUtils");
            maxValue = jb.CallStatic<int>("getMaxSoundValue", jo);
        }

        return maxValue;
    }

    /// <summary>
    /// Writes a raw volume value produced by getSoundValueByCurrentLevel.
    /// </summary>
    private void setSoundValue(int value)
    {
        using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jb = new AndroidJavaObject("com.miritra.rgbvr.filechoose.PlayerUtils");
            jb.CallStatic("setSoundValue", jo, value);
        }
    }

    /// <summary>
    /// Writes a brightness value. Values that come from the level buttons are multiples of 31.
    /// </summary>
    private void setScreenBrightness(int value)
    {
        using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jb = new AndroidJavaObject("com.miritra.rgbvr.filechoose.PlayerUtils");
            jb.CallStatic("setScreenBrightness", jo, value);
        }
    }

    /// <summary>
    /// Reads the brightness value the level code works on, in the units setScreenBrightness writes.
    /// </summary>
    private int getScreenBrightness()
    {
        int value = 0;
        using (AndroidJavaClass androidUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = androidUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jb = new AndroidJavaObject("com.miritra.rgbvr.filechoose.PlayerUtils");
            value = jb.CallStatic<int>("getScreenBrightness", jo);
        }
        return value;
    }

    /// <summary>
    /// Paints the eight brightness segments. Segments from 1 up to the computed level get
    /// brightness_front and the rest get sound_bg. Example: 100 gives level 4, so segments 1 to 4
    /// are lit. The segments are found again on every call, so the call works after the panel was
    /// made active. A level outside 0..8 leaves the sprites as they were.
    /// </summary>
    private void initBrightnessUI(int brightnessValue)
    {
        brightnessLevel8 = GameObject.Find("ControlBrightnessLevel8");
        brightnessLevel7 = GameObject.Find("ControlBrightnessLevel7");
        brightnessLevel6 = GameObject.Find("ControlBrightnessLevel6");
        brightnessLevel5 = GameObject.Find("ControlBrightnessLevel5");
        brightnessLevel4 = GameObject.Find("ControlBrightnessLevel4");
        brightnessLevel3 = GameObject.Find("ControlBrightnessLevel3");
        brightnessLevel2 = GameObject.Find("ControlBrightnessLevel2");
        brightnessLevel1 = GameObject.Find("ControlBrightnessLevel1");

        UISprite brightnessLevel8Sprite = brightnessLevel8.GetComponent<UISprite>();
        UISprite brightnessLevel7Sprite = brightnessLevel7.GetComponent<UISprite>();
        UISprite brightnessLevel6Sprite = brightnessLevel6.GetComponent<UISprite>();
        UISprite brightnessLevel5Sprite = brightnessLevel5.GetComponent<UISprite>();
        UISprite brightnessLevel4Sprite = brightnessLevel4.GetComponent<UISprite>();
        UISprite brightnessLevel3Sprite = brightnessLevel3.GetComponent<UISprite>();
        UISprite brightnessLevel2Sprite = brightnessLevel2.GetComponent<UISprite>();
        UISprite brightnessLevel1Sprite = brightnessLevel1.GetComponent<UISprite>();

        int brightnessLevel = getBrightnessLevelByCurrentValue(brightnessValue);

        // Level 0 leaves every segment unlit.
        if (brightnessLevel == 0)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "sound_bg";
            brightnessLevel4Sprite.spriteName = "sound_bg";
            brightnessLevel3Sprite.spriteName = "sound_bg";
            brightnessLevel2Sprite.spriteName = "sound_bg";
            brightnessLevel1Sprite.spriteName = "sound_bg";
        }
        else if (brightnessLevel == 1)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "sound_bg";
            brightnessLevel4Sprite.spriteName = "sound_bg";
            brightnessLevel3Sprite.spriteName = "sound_bg";
            brightnessLevel2Sprite.spriteName = "sound_bg";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 2)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "sound_bg";
            brightnessLevel4Sprite.spriteName = "sound_bg";
            brightnessLevel3Sprite.spriteName = "sound_bg";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 3)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "sound_bg";
            brightnessLevel4Sprite.spriteName = "sound_bg";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 4)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "sound_bg";
            brightnessLevel4Sprite.spriteName = "brightness_front";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 5)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "sound_bg";
            brightnessLevel5Sprite.spriteName = "brightness_front";
            brightnessLevel4Sprite.spriteName = "brightness_front";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 6)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "sound_bg";
            brightnessLevel6Sprite.spriteName = "brightness_front";
            brightnessLevel5Sprite.spriteName = "brightness_front";
            brightnessLevel4Sprite.spriteName = "brightness_front";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 7)
        {
            brightnessLevel8Sprite.spriteName = "sound_bg";
            brightnessLevel7Sprite.spriteName = "brightness_front";
            brightnessLevel6Sprite.spriteName = "brightness_front";
            brightnessLevel5Sprite.spriteName = "brightness_front";
            brightnessLevel4Sprite.spriteName = "brightness_front";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
        else if (brightnessLevel == 8)
        {
            brightnessLevel8Sprite.spriteName = "brightness_front";
            brightnessLevel7Sprite.spriteName = "brightness_front";
            brightnessLevel6Sprite.spriteName = "brightness_front";
            brightnessLevel5Sprite.spriteName = "brightness_front";
            brightnessLevel4Sprite.spriteName = "brightness_front";
            brightnessLevel3Sprite.spriteName = "brightness_front";
            brightnessLevel2Sprite.spriteName = "brightness_front";
            brightnessLevel1Sprite.spriteName = "brightness_front";
        }
    }

    /// <summary>
    /// Paints the ten volume segments the same way with sound_front. It uses the segments cached in
    /// Start and reads a fresh maximum from Android. Example: max 100 and value 35 give level 4, so
    /// segments 1 to 4 are lit. A level outside 0..10 changes nothing.
    /// </summary>
    private void initSoundUI(int soundValue)
    {
        UISprite soundLevel10Sprite = soundLevel10.GetComponent<UISprite>();
        UISprite soundLevel9Sprite = soundLevel9.GetComponent<UISprite>();
        UISprite soundLevel8Sprite = soundLevel8.GetComponent<UISprite>();
        UISprite soundLevel7Sprite = soundLevel7.GetComponent<UISprite>();
        UISprite soundLevel6Sprite = soundLevel6.GetComponent<UISprite>();

        UISprite soundLevel5Sprite = soundLevel5.GetComponent<UISprite>();
        UISprite soundLevel4Sprite = soundLevel4.GetComponent<UISprite>();
        UISprite soundLevel3Sprite = soundLevel3.GetComponent<UISprite>();
        UISprite soundLevel2Sprite = soundLevel2.GetComponent<UISprite>();
        UISprite soundLevel1Sprite = soundLevel1.GetComponent<UISprite>();

        int soundLevel = getSoundLevelByCurrentValue(getMaxSoundValue(), soundValue);

        if (soundLevel == 0)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_bg";
            soundLevel4Sprite.spriteName = "sound_bg";
            soundLevel3Sprite.spriteName = "sound_bg";
            soundLevel2Sprite.spriteName = "sound_bg";
            soundLevel1Sprite.spriteName = "sound_bg";
        }
        else if (soundLevel == 1)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_bg";
            soundLevel4Sprite.spriteName = "sound_bg";
            soundLevel3Sprite.spriteName = "sound_bg";
            soundLevel2Sprite.spriteName = "sound_bg";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 2)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_bg";
            soundLevel4Sprite.spriteName = "sound_bg";
            soundLevel3Sprite.spriteName = "sound_bg";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 3)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_bg";
            soundLevel4Sprite.spriteName = "sound_bg";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 4)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_bg";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 5)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_bg";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 6)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_bg";
            soundLevel6Sprite.spriteName = "sound_front";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 7)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_bg";
            soundLevel7Sprite.spriteName = "sound_front";
            soundLevel6Sprite.spriteName = "sound_front";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 8)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_bg";
            soundLevel8Sprite.spriteName = "sound_front";
            soundLevel7Sprite.spriteName = "sound_front";
            soundLevel6Sprite.spriteName = "sound_front";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 9)
        {
            soundLevel10Sprite.spriteName = "sound_bg";
            soundLevel9Sprite.spriteName = "sound_front";
            soundLevel8Sprite.spriteName = "sound_front";
            soundLevel7Sprite.spriteName = "sound_front";
            soundLevel6Sprite.spriteName = "sound_front";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }
        else if (soundLevel == 10)
        {
            soundLevel10Sprite.spriteName = "sound_front";
            soundLevel9Sprite.spriteName = "sound_front";
            soundLevel8Sprite.spriteName = "sound_front";
            soundLevel7Sprite.spriteName = "sound_front";
            soundLevel6Sprite.spriteName = "sound_front";
            soundLevel5Sprite.spriteName = "sound_front";
            soundLevel4Sprite.spriteName = "sound_front";
            soundLevel3Sprite.spriteName = "sound_front";
            soundLevel2Sprite.spriteName = "sound_front";
            soundLevel1Sprite.spriteName = "sound_front";
        }

    }

    /// <summary>
    /// Static, so it works on the cached guide objects without an instance. The null check on
    /// mUIRootGuidDefault makes it do nothing before findCtrlGameObj has found the guide. The other
    /// guide objects and the panels it raises are used without a check of their own.
    /// </summary>
    public static void hideOrShowGuidView(bool isShow)
    {
        if (mUIRootGuidDefault != null)
        {
            mUIRootGuidDefault.SetActive(isShow);
            mUIRootGuidTopDown.SetActive(isShow);
            mUIRootGuidLeftRight.SetActive(isShow);
            mUIRootGuid360On.SetActive(isShow);
            mUIRootGuid360Off.SetActive(isShow);
            mUIRootGuidNormalAndFull.SetActive(isShow);
            mUIRootGuidKuoHao1.SetActive(isShow);
            mUIRootGuidKuoHao2.SetActive(isShow);
            mUIRootGuidKuoHao1Prompt1.SetActive(isShow);
            mUIRootGuidKuoHao1Prompt2.SetActive(isShow);
            mUIRootGuidKuoHao2Prompt.SetActive(isShow);
            mUIRootGuidIKnow.SetActive(isShow);
            mUIRootGuidMask.SetActive(isShow);
            // While the guide is shown, these control panels are raised to depth 5, and they go
            // back to 0 when it is hidden. The rest of the control UI keeps its depth. The
            // change-screen button may be absent, as in hideOrShowPlayCtrUI.
            int depth = 5;

            if (isShow)
            {
                mPlaneModeBg.GetComponent<UIPanel>().depth = depth;
                mPlaneLayoutBg.GetComponent<UIPanel>().depth = depth;
                mUIRoot360ModeOn.GetComponent<UIPanel>().depth = depth;
                mUIRoot360ModeOff.GetComponent<UIPanel>().depth = depth;
                mUIRootDefaultLayout.GetComponent<UIPanel>().depth = depth;
                mUIRootTopDownLayout.GetComponent<UIPanel>().depth = depth;
                mUIRootLeftRightLayout.GetComponent<UIPanel>().depth = depth;
                if (mUIRootChangeScreen != null)
                {
                    mPlaneChange.GetComponent<UIPanel>().depth = depth;
                    mUIRootChangeScreen.GetComponent<UIPanel>().depth = depth;
                }
                
            }
            else {

                depth = 0;
                mPlaneModeBg.GetComponent<UIPanel>().depth = depth;
                mPlaneLayoutBg.GetComponent<UIPanel>().depth = depth;
                mUIRoot360ModeOn.GetComponent<UIPanel>().depth = depth;
                mUIRoot360ModeOff.GetComponent<UIPanel>().depth = depth;
                mUIRootDefaultLayout.GetComponent<UIPanel>().depth = depth;
                mUIRootTopDownLayout.GetComponent<UIPanel>().depth = depth;
                mUIRootLeftRightLayout.GetComponent<UIPanel>().depth = depth;
                if (mUIRootChangeScreen != null)
                {
                    mPlaneChange.GetComponent<UIPanel>().depth = depth;
                    mUIRootChangeScreen.GetComponent<UIPanel>().depth = depth;
                }
            }
            
        }
    }

}
