/*
 * Shows or hides the playback control panel, gaze cursor and subtitle root, and switches the left
 * eye's culling masks, in response to cursor events on objects named Screen, ScreenL or ScreenR.
 * Visibility is read from the control root's local scale x, where 0 means hidden, and
 * ShowOrHiddenControlObject sets that scale to 1 or 0, so every toggle reads and writes this one
 * value. When a 360 tag object exists, showing the panel moves it and the slider root to the tag's
 * pose, turned 180 degrees about forward when Global.isRotation is set. When no tag exists, the
 * scene lightmap is also swapped. In the Cinema scene, isAssert is armed when the cursor leaves a
 * screen and spent when it enters again; elsewhere judgeShow360180 arms and fires it from an
 * angle.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class PlayerScreenControl : PlayerKernelControl
{
    /// <summary>
    /// Looked up under the head at construction; when it is null, ShowOrHiddenControl takes the
    /// branch that also swaps the lightmap instead of moving the panel.
    /// </summary>
    private GameObject Tag;
    private GameObject PlayerGtrlRoot;
    private UISprite cursorBg;
    private UISprite cursorSprite;
    /// <summary>
    /// Hover accumulator: it grows by cursorSpeed per hover on a screen while the panel is shown,
    /// and hides the panel when it reaches 2.
    /// </summary>
    private float count;
    private GameObject correctionPrompt;
    /// <summary>
    /// Armed flag shared by two paths: in Cinema, OnCursorExit sets it and OnCursorEnter consumes
    /// it; elsewhere judgeShow360180 sets and consumes it.
    /// </summary>
    private bool isAssert = false;
    /// <summary>
    /// Static, so every instance shares these two references; each construction assigns them again.
    /// </summary>
    private static GameObject screenL, screenR;
    private GameObject cameraL;
    private CardboardEye cardboardEyeL;
    private GameObject rootSubtitle;
    private bool isRotateRoot = false;
    /// <summary>
    /// Construction runs InitPlayerOpe, which ends in ShowOrHiddenControl, so creating the object
    /// toggles the panel once from whatever scale the scene starts with.
    /// </summary>
    public PlayerScreenControl() : base()
    {
        InitPlayerOpe();
    }
    public override void InitPlayerOpe()
    {
        Tag = GameObject.Find("CardboardMain/Head/360Tag");
        PlayerGtrlRoot = GameObject.Find("PlayerCtrlRoot");
        screenL = GameObject.Find("ScreenL");
        screenR = GameObject.Find("ScreenR");
        cursorBg = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        cursorSprite = GameObject.Find("UIRootCursor/Sprite").GetComponent<UISprite>();
        rootSubtitle = GameObject.Find("UIRootSubtitle");
        correctionPrompt = GameObject.Find("CorrectionPrompt");
        cameraL = GameObject.Find("Main Camera Left");
        cardboardEyeL = cameraL.GetComponent<CardboardEye>();
        if (correctionPrompt != null)
        {
            // A zero scale hides the prompt while keeping it in the scene, so WaitAndPrint can
            // later show it by scaling it to 2.
            correctionPrompt.transform.localScale = new Vector3(0, 0, 0);
        }
        ShowOrHiddenControl();
    }
    /// <summary>
    /// Toggles on the current scale: x equal to 0 shows everything, and any other value hides it.
    /// The outer branch splits on whether the 360 tag was found.
    /// </summary>
    private void ShowOrHiddenControl()
    {
        Vector3 tagScale = PlayerGtrlRoot.transform.localScale;
        // Looked up on every call, but only the tag branch uses it.
        GameObject sliderRoot = GameObject.Find("SliderRoot");
        if (Tag == null)
        {
            if (tagScale.x == 0)
            {
                ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 1, 0.6f);
                // The shown state always pairs cullingMask 1079 with eye toggle bit 9, and the
                // hidden state pairs 567 with bit 10. These pairs must stay matched here, in the
                // tag branch, in ShowCinemaControl and in Show360And180Control.
                cameraL.GetComponent<Camera>().cullingMask = 1079;
                cardboardEyeL.toggleCullingMask = 1 << 9;
                rootSubtitle.SetActive(false);
                //替换光照贴图
                LightmapData lightMapData = new LightmapData();
                // The whole lightmap array is replaced by a single entry loaded from Resources:
                // LightmapFar-1 while the panel is shown, LightmapFar-0 while it is hidden.
                lightMapData.lightmapFar = Resources.Load("LightmapFar-1") as Texture2D;
                LightmapData[] lightMapDatas = new LightmapData[1];
                lightMapDatas[0] = lightMapData;
                LightmapSettings.lightmaps = lightMapDatas;
            }
            else
            {
                ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 0, 0f);
                cameraL.GetComponent<Camera>().cullingMask = 567;
                cardboardEyeL.toggleCullingMask = 1 << 10;
                rootSubtitle.SetActive(true);
                if (Global.isRotation && !isRotateRoot)
                {
                    // A hide with rotation on turns the subtitle root 180 degrees around its
                    // forward axis once; isRotateRoot remembers it, so later hides keep it so.
                    rootSubtitle.transform.Rotate(Vector3.forward * 180);
                    isRotateRoot = true;
                }
                // Once rotation is off again, the next hide turns it back.
                if (isRotateRoot && !Global.isRotation)
                {
                    rootSubtitle.transform.Rotate(Vector3.forward * 180);
                    isRotateRoot = false;
                }
                //替换光照贴图
                LightmapData lightMapData = new LightmapData();
                lightMapData.lightmapFar = Resources.Load("LightmapFar-0") as Texture2D;
                LightmapData[] lightMapDatas = new LightmapData[1];
                lightMapDatas[0] = lightMapData;
                LightmapSettings.lightmaps = lightMapDatas;
            }
        }
        else
        {
            if (tagScale.x == 0)
            {
                if (!Global.isRotation)
                {
                    // The tag sits under the head, so copying its pose places the panel and slider
                    // where the viewer is looking.
                    PlayerGtrlRoot.transform.position = Tag.transform.position;
                    PlayerGtrlRoot.transform.rotation = Tag.transform.rotation;
                    sliderRoot.transform.position = Tag.transform.position;
                    sliderRoot.transform.rotation = Tag.transform.rotation;
                }
                else
                {
                    PlayerGtrlRoot.transform.position = Tag.transform.position;
                    PlayerGtrlRoot.transform.rotation = Tag.transform.rotation;
                    // Rotate works in local space by default, so the 180-degree flip is applied
                    // after the tag's rotation has been copied, not instead of it.
                    PlayerGtrlRoot.transform.Rotate(Vector3.forward * 180);

                    sliderRoot.transform.position = Tag.transform.position;
                    sliderRoot.transform.rotation = Tag.transform.rotation;
                    sliderRoot.transform.Rotate(Vector3.forward * 180);
                }
                ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 1, 0.6f);
                cameraL.GetComponent<Camera>().cullingMask = 1079;
                cardboardEyeL.toggleCullingMask = 1 << 9;
                // Subtitles and panel are exclusive: showing the panel deactivates the subtitle
                // root, and hiding it activates the root again.
                rootSubtitle.SetActive(false);
            }
            else
            {
                // Same hide as the no-tag branch, including the subtitle flip bookkeeping, but the
                // lightmap is left as it is.
                ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 0, 0f);
                cameraL.GetComponent<Camera>().cullingMask = 567;
                cardboardEyeL.toggleCullingMask = 1 << 10;
                rootSubtitle.SetActive(true);
                if (Global.isRotation && !isRotateRoot)
                {
                    rootSubtitle.transform.Rotate(Vector3.forward * 180);
                    isRotateRoot = true;
                }
                if (isRotateRoot && !Global.isRotation)
                {
                    rootSubtitle.transform.Rotate(Vector3.forward * 180);
                    isRotateRoot = false;
                }
            }
        }
    }
    /// <summary>
    /// Show-only variant used from OnCursorEnter in the Cinema scene. It never hides, and it does
    /// not reposition the panel.
    /// </summary>
    private void ShowCinemaControl()
    {
        if (PlayerGtrlRoot.transform.localScale.x == 0)
        {
            ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 1, 0.6f);
            cameraL.GetComponent<Camera>().cullingMask = 1079;
            cardboardEyeL.toggleCullingMask = 1 << 9;
        }
    }
    /// <summary>
    /// Show-only variant of the tag branch. It moves and shows the panel but leaves the subtitle
    /// root and lightmap untouched, and it needs Tag to be non-null.
    /// </summary>
    private void Show360And180Control()
    {
        Vector3 tagScale = PlayerGtrlRoot.transform.localScale;
        if (tagScale.x == 0)
        {
            GameObject sliderRoot = GameObject.Find("SliderRoot");
            if (!Global.isRotation)
            {
                PlayerGtrlRoot.transform.position = Tag.transform.position;
                PlayerGtrlRoot.transform.rotation = Tag.transform.rotation;
                sliderRoot.transform.position = Tag.transform.position;
                sliderRoot.transform.rotation = Tag.transform.rotation;
            }
            else
            {
                PlayerGtrlRoot.transform.position = Tag.transform.position;
                PlayerGtrlRoot.transform.rotation = Tag.transform.rotation;
                PlayerGtrlRoot.transform.Rotate(Vector3.forward * 180);

                sliderRoot.transform.position = Tag.transform.position;
                sliderRoot.transform.rotation = Tag.transform.rotation;
                sliderRoot.transform.Rotate(Vector3.forward * 180);
            }

            ShowOrHiddenControlObject(PlayerGtrlRoot, cursorBg, cursorSprite, 1, 0.6f);
            cameraL.GetComponent<Camera>().cullingMask = 1079;
            cardboardEyeL.toggleCullingMask = 1 << 9;
        }
    }

    /// <summary>
    /// Two-stage angle gate with exclusive bounds: a value between 70 and 90 arms isAssert, and a
    /// later value between 0 and 10 shows the controls and disarms. For example, 80 followed by 5
    /// shows them; 5 alone, or 70 followed by 5, does nothing.
    /// </summary>
    public void judgeShow360180(float x)
    {
        // In Cinema, isAssert belongs to the cursor exit and enter path, so angles must not arm it
        // here.
        if (Global.loadName.Equals("Cinema"))
        {
            return;
        }
        if (x < 90 && x > 70)
        {
            isAssert = true;
        }
        if (x < 10 && x > 0 && isAssert)
        {
            Show360And180Control();
            isAssert = false;
        }
    }
    /// <summary>
    /// type is used directly as the panel scale, so 1 shows it at full size and 0 collapses it; the
    /// cursor sprites are scaled to the cursor argument, 0.6 when shown and 0 when hidden. The
    /// slider follows type == 1.
    /// </summary>
    private void ShowOrHiddenControlObject(GameObject PlayerGtrlRoot, UISprite cursorBgTemp, UISprite cursorSpriteTemp, int type, float cursor)
    {
        if (type == 1)
        {
            PlayerKernelControl.getInstance().ShowSlider(true);
        }
        else
        {
            PlayerKernelControl.getInstance().ShowSlider(false);
        }
        PlayerGtrlRoot.transform.localScale = new Vector3(type, type, type);
        cursorBgTemp.transform.localScale = new Vector3(cursor, cursor, cursor);
        cursorSpriteTemp.transform.localScale = new Vector3(cursor, cursor, cursor);
    }

    /// <summary>
    /// Flips PlayerCtrlRoot's scale between 0 and 1, looking it up by name rather than through the
    /// field.
    /// </summary>
    private void ShowOrHiddenBy180()
    {
        GameObject PlayerCtrlRoot = GameObject.Find("PlayerCtrlRoot");
        if (PlayerCtrlRoot.transform.localScale.x == 0)
        {
            PlayerCtrlRoot.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            PlayerCtrlRoot.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Changes only the pose, not the scale: a hidden root, and the slider root, are snapped to the
    /// 360 tag; a shown root alone goes back to the origin.
    /// </summary>
    private void ShowOrHiddenBy360()
    {
        GameObject PlayerCtrlRoot = GameObject.Find("PlayerCtrlRoot");
        GameObject shade = GameObject.Find("SliderRoot");

        GameObject cardBoardMain = GameObject.Find("CardboardMain/Head/360Tag");
        if (PlayerCtrlRoot.transform.localScale.x == 0)
        {
            PlayerCtrlRoot.transform.position = cardBoardMain.transform.position;
            PlayerCtrlRoot.transform.rotation = cardBoardMain.transform.rotation;
            shade.transform.position = cardBoardMain.transform.position;
            shade.transform.rotation = cardBoardMain.transform.rotation;
        }
        else
        {
            PlayerCtrlRoot.transform.position = new Vector3(0, 0, 0);
            PlayerCtrlRoot.transform.rotation = Quaternion.identity;
        }
    }
    public override void OnCursorEnter(GameObject goo)
    {
        if (goo.name.Equals("Screen") || goo.name.Equals("ScreenL") || goo.name.Equals("ScreenR"))
        {
            // Clears the inherited isTriggerEnter flag, which ShowCorrectionPrompt and
            // WaitAndPrint both read.
            isTriggerEnter = false;

            if (isAssert)
            {
                if (Global.loadName.Equals("Cinema"))
                {
                    ShowCinemaControl();
                    isAssert = false;
                    // Re-entering the screen after an exit shows the controls and collapses any
                    // correction prompt.
                    correctionPrompt.transform.localScale = new Vector3(0, 0, 0);
                }
            }
        }
    }
    /// <summary>
    /// The prompt is scheduled only while isTriggerEnter is false, and WaitAndPrint checks the flag
    /// again after the delay. The coroutine runs on the instance returned by getInstance().
    /// </summary>
    private void ShowCorrectionPrompt()
    {
        if (!isTriggerEnter)
        {
            getInstance().StartCoroutine(WaitAndPrint(3f));
        }
    }
    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isTriggerEnter)
        {
            // Scale 2 shows the prompt. It stays visible until something scales it back to zero,
            // such as a screen re-entry here or a hover or select in PlayerVoidControl.
            correctionPrompt.transform.localScale = new Vector3(2f, 2f, 2f);
        }
    }
    /// <summary>
    /// Applies only in Cinema: leaving a screen arms isAssert. The correction prompt is scheduled
    /// only while the void control is not in cinema mode.
    /// </summary>
    public override void OnCursorExit(GameObject goo)
    {
        if (goo.name.Equals("Screen") || goo.name.Equals("ScreenL") || goo.name.Equals("ScreenR"))
        {
            if (Global.loadName.Equals("Cinema"))
            {
                isAssert = true;
                if (!PlayerKernelControl.playerVoidControl.isShowCinema)
                {
                    ShowCorrectionPrompt();
                }

            }
        }
    }

    public override void OnCursorClick(GameObject goo)
    {
        if (goo.name.Equals("Screen") || goo.name.Equals("ScreenL") || goo.name.Equals("ScreenR"))
        {
            ShowOrHiddenControl();
        }
    }

    /// <summary>
    /// Only a screen hover while the panel is fully shown (x == 1) advances count. For example,
    /// with cursorSpeed 0.5 the fourth such hover hides the panel. Hovering any other object resets
    /// count, and a null object leaves it unchanged.
    /// </summary>
    public override void OnCursorHover(GameObject goo, bool isTriggerEnter)
    {
        if (goo != null)
        {
            if (goo.name.Equals("Screen") || goo.name.Equals("ScreenL") || goo.name.Equals("ScreenR"))
            {
                if (PlayerGtrlRoot.transform.localScale.x == 1)
                {
                    count += cursorSpeed;
                    if (count >= 2)
                    {
                        ShowOrHiddenControl();
                        count = 0;
                    }
                }
            }
            else
            {
                count = 0;
            }
        }
    }
}
