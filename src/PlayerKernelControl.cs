using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The base of the five player controls and, as the component on PlayerCtrlRoot, what creates them
/// and hands them the gaze each fixed step: exit and enter when the gazed object changes, hover,
/// the dwell ring that selects a registered object, and the headset trigger as a click. It also
/// hands the head's pitch to the screen control and shows the subtitles of the .srt beside the video.
/// Its half of the panel and HandlerVideoPlayEvent's show and hide together.
/// </summary>
public class PlayerKernelControl : MonoBehaviour
{
    public static bool isReady = true;
    public static bool isTriggerEnter = true;
    public static PlayerVoidControl playerVoidControl;
    public float cursorSpeed = HandlerVideoPlayEvent.cursorSpeed;
    private static PlayerKernelControl instance;

    private List<GameObject> buttons = new List<GameObject>();
    private List<PlayerKernelControl> controls = new List<PlayerKernelControl>();
    private PlayerScreenControl screenControl;
    private GameObject sliderRoot;
    private GameObject screen;
    private GameObject gazed;
    private UISprite cursorBg;
    private CardboardHead head;
    private MediaPlayerCtrlEx player;
    private SubtitleTool subtitleTool;
    private Subtitle subtitle;
    private UILabel subtitleLabel;

    public static PlayerKernelControl getInstance() { return instance; }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Made at the first fixed step, after every script's Start: the function control must see the
    /// play type that the video's load sets before it restores the saved layout.
    /// </summary>
    private void CreateControls()
    {
        sliderRoot = GameObject.Find("SliderRoot");
        screen = GameObject.Find("Screen");
        cursorBg = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        subtitleLabel = GameObject.Find("Subtitle_Label").GetComponent<UILabel>();
        head = GameObject.Find("CardboardMain/Head").GetComponent<CardboardHead>();
        player = GameObject.Find("ScreenL").GetComponent<MediaPlayerCtrlEx>();
        // The void control comes first: the screen control reads it, and the player asks it for
        // the saved settings on its first frame.
        playerVoidControl = new PlayerVoidControl();
        screenControl = new PlayerScreenControl();
        controls.Add(playerVoidControl);
        controls.Add(screenControl);
        controls.Add(new PlayerBrightnessControl());
        controls.Add(new PlayerSoundControl());
        controls.Add(new PlayerFunctionControl(player));

        subtitleTool = new SubtitleTool();
        string subtitlePath = Path.ChangeExtension(Global.path, ".srt");
        if (File.Exists(subtitlePath))
        {
            subtitleTool.load_subtitle(subtitlePath);
        }
    }

    void FixedUpdate()
    {
        if (screenControl == null)
        {
            CreateControls();
        }
        // HandlerVideoPlayEvent's time-out hid its half of the panel: the kernel's half follows.
        if (!HandlerVideoPlayEvent.isShowCtr && sliderRoot.transform.localScale.x == 1)
        {
            screenControl.OnCursorClick(screen);
        }
        RaycastHit hit;
        GameObject now = Physics.Raycast(head.Gaze, out hit) ? hit.collider.gameObject : null;
        if (now != gazed)
        {
            GameObject old = gazed;
            gazed = now;
            cursorBg.fillAmount = 0f;
            if (old != null)
            {
                foreach (PlayerKernelControl control in controls) control.OnCursorExit(old);
            }
            if (now != null)
            {
                isTriggerEnter = true;
                isReady = true;
                foreach (PlayerKernelControl control in controls) control.OnCursorEnter(now);
            }
        }
        foreach (PlayerKernelControl control in controls) control.OnCursorHover(now, isTriggerEnter);
        // The ring fills on a registered object while both flags hold, and selects again each
        // time it is full while the gaze stays.
        if (now != null && buttons.Contains(now) && isTriggerEnter && isReady)
        {
            cursorBg.fillAmount += cursorSpeed;
            if (cursorBg.fillAmount >= 1f)
            {
                cursorBg.fillAmount = 0f;
                foreach (PlayerKernelControl control in controls) control.OnCursorSelect(now);
            }
        }
        if (Cardboard.SDK.Triggered && now != null)
        {
            foreach (PlayerKernelControl control in controls) control.OnCursorClick(now);
        }
        screenControl.judgeShow360180(head.transform.eulerAngles.x);
        ShowSubtitle();
    }

    /// <summary>
    /// The cue that starts at the play position's second stays until its end time; nothing shows
    /// while the subtitles are off.
    /// </summary>
    private void ShowSubtitle()
    {
        string time = SubtitleTool.millSecondToHourMinuteSecond(player.GetSeekPosition());
        if (subtitleTool.subtitleMap.ContainsKey(time))
        {
            subtitle = subtitleTool.subtitleMap[time];
        }
        if (subtitle != null && playerVoidControl.isShowSubtitle
            && string.CompareOrdinal(time, subtitle.StartTime) >= 0 && string.CompareOrdinal(time, subtitle.EndTime) <= 0)
        {
            subtitleLabel.text = subtitle.SubtitleContent;
        }
        else
        {
            subtitleLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Shows or hides the slider by its scale, so that it can still be found while hidden, and
    /// brings HandlerVideoPlayEvent's half of the panel into the same state.
    /// </summary>
    public void ShowSlider(bool isShow)
    {
        sliderRoot.transform.localScale = isShow ? Vector3.one : Vector3.zero;
        if (HandlerVideoPlayEvent.isShowCtr != isShow)
        {
            screen.GetComponent<HandlerVideoPlayEvent>().OnScreenClick();
        }
    }

    /// <summary>
    /// Makes goo hittable by the gaze and registers it for the dwell.
    /// </summary>
    public void AddComponent(GameObject goo)
    {
        if (goo.GetComponent<Collider>() == null)
        {
            goo.AddComponent<BoxCollider>();
        }
        instance.buttons.Add(goo);
    }

    public virtual void initComponent() { }
    public virtual void callBtn(GameObject goo) { }
    public virtual void pressing(GameObject goo) { }
    public virtual void cancelForgBtn(GameObject goo) { }
    public virtual void InitPlayerOpe() { }
    public virtual void OnCursorSelect(GameObject goo) { callBtn(goo); }
    public virtual void OnCursorEnter(GameObject goo) { pressing(goo); }
    public virtual void OnCursorExit(GameObject goo) { cancelForgBtn(goo); }
    public virtual void OnCursorClick(GameObject goo) { OnCursorSelect(goo); }
    public virtual void OnCursorHover(GameObject goo, bool isTriggerEnter) { }
}
