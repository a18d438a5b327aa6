/*
 * Drives an eight-step volume bar, with increase and reduce buttons, over a device volume that is
 * read and set through static Java calls via CallAndroidUtil. getSoundLevelByCurrentValue maps a
 * raw volume to a level from 0 to 8, getSoundValueByCurrentLevel maps a level back, and
 * initSoundUI paints that many bar sprites as filled. A select moves the level by one, writes it
 * and repaints, then highlights the button only if another step in that direction remains. Enter
 * and exit only change the highlight. The constructor registers the buttons and paints the bar
 * from the current device volume.
 */
using UnityEngine;
using System.Collections;
using System;
public class PlayerSoundControl : PlayerKernelControl
{
    /// <summary>
    /// Holds the eight bar sprites in the order ControlSoundLevel1 to ControlSoundLevel8; index i
    /// is lit when the level is greater than i.
    /// </summary>
    ArrayList spriteSounds = new ArrayList();
    public PlayerSoundControl()
        : base()
    {
        InitPlayerOpe();
        initSoundUI(getCurrentSoundValue());
    }
    public override void InitPlayerOpe()
    {
        //加
        GameObject gooAdd = GameObject.Find("ControlSoundIncreaseButton");
        AddComponent(gooAdd);
        //减
        GameObject gooReduce = GameObject.Find("ControlSoundReduce");
        AddComponent(gooReduce);
        // Counting from 1 keeps the scene names matching, and puts level 1 at index 0.
        for (int i = 1; i <= 8; i++)
        {
            string soundName = "ControlSoundLevel" + i;
            spriteSounds.Add(GameObject.Find(soundName).GetComponent<UISprite>());
        }
    }
    /// 
    /// 初始化UI界面
    /// <param name="soundValue"></param>
    ///
    private void initSoundUI(int soundValue)
    {
        // For example, level 3 paints indices 0 to 2 as sound_front and indices 3 to 7 as
        // sound_bg.
        int level = getSoundLevelByCurrentValue(getMaxSoundValue(), soundValue);
        for (int i = level;i< spriteSounds.Count;i++)
        {
            ((UISprite)spriteSounds[i]).spriteName = "sound_bg";
        }
        for (int i = 0; i < level; i++)
        {
            ((UISprite)spriteSounds[i]).spriteName = "sound_front";
        }
    }
    /// 
    /// 调整声音大小
    /// <param name="type"></param>
    ///
    private void settingSound(int type)
    {
        int soundValue = getCurrentSoundValue();
        int currentSoundValue = getSoundLevelByCurrentValue(getMaxSoundValue(), soundValue);
        if (type == 1)
        {
            if (currentSoundValue < 8)
            {
                currentSoundValue += 1;
            }
        }
        else
        {
            if (currentSoundValue > 0)
            {
                currentSoundValue -= 1;
            }

        }
        // Writing back a level multiple snaps the volume to the grid, for example with max 15 the
        // step is 1, so level 7 sets 7; level 8 sets the maximum, 15.
        int value = getSoundValueByCurrentLevel(getMaxSoundValue(), currentSoundValue);
        setSoundValue(value);
        // Repaints from the value just written rather than reading the device again.
        initSoundUI(value);
    }
    /// 
    /// 根据现在的声音和最大值的比例获取当前音量级别
    /// <param name="maxValue"></param>
    /// <param name="currentValue"></param>
    /// <returns></returns>
    ///
    private int getSoundLevelByCurrentValue(int maxValue, int currentValue)
    {
        int currentValueLevel = 0;
        int singleValue = maxValue / 8;
        if (currentValue % singleValue == 0)
        {
            currentValueLevel = currentValue / singleValue;
        }
        else
        {
            currentValueLevel = currentValue / singleValue + 1;
        }
        if (currentValueLevel > 8)
        {
            currentValueLevel = 8;
        }
        return currentValueLevel;
    }

    /// 
    /// 根据当前的音量级别获取当前音量的数值
    /// 
    /// <param name="maxValue"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    private int getSoundValueByCurrentLevel(int maxValue, int level)
    {
        int singleValue = maxValue / 8;
        // The top level is the device's maximum, which eight steps of max / 8 may fall short of.
        return level == 8 ? maxValue : level * singleValue;
    }
    /// 
    /// 调用JAVA提供的方法获取当前声音
    /// <returns></returns>
    ///
    private int getCurrentSoundValue()
    {
        // Passes the current context to a static Java method and returns its int result; the other
        // Java calls below follow the same pattern.
        return CallAndroidUtil.CallStatic<int>("com.miritra.rgbvr.filechoose.PlayerUtils", "getCurrentSoundValue", CallAndroidUtil.getContext());
    }
    /// 
    /// 获取当前成功能达到的最大值
    /// <returns></returns>
    ///
    private int getMaxSoundValue()
    {
        return CallAndroidUtil.CallStatic<int>("com.miritra.rgbvr.filechoose.PlayerUtils", "getMaxSoundValue", CallAndroidUtil.getContext());
    }
    /// 
    /// 调用JAVA方法设置声音
    /// <param name="value"></param>
    ///
    private void setSoundValue(int value)
    {
        CallAndroidUtil.CallStatic("com.miritra.rgbvr.filechoose.PlayerUtils", "setSoundValue", CallAndroidUtil.getContext(), value);
    }
    /// <summary>
    /// The volume is changed first, and isExec then reads the device again, so a button that has
    /// just reached its limit drops back to normal. isTriggerEnter records whether another step is
    /// possible.
    /// </summary>
    public override void OnCursorSelect(GameObject goo)
    {
        switch (goo.name)
        {
            case "ControlSoundIncreaseButton":
                settingSound(1);
                if (isExec(1))
                {
                    isTriggerEnter = true;
                    ChangeGameObjectBG(goo, 1);
                }
                else
                {
                    isTriggerEnter = false;
                    ChangeGameObjectBG(goo, 0);
                }
                break;
            case "ControlSoundReduce":
                settingSound(0);
                if (isExec(0))
                {
                    isTriggerEnter = true;
                    ChangeGameObjectBG(goo, 1);
                }
                else
                {
                    isTriggerEnter = false;
                    ChangeGameObjectBG(goo, 0);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Highlights a button on entry only when it can still change the volume in its direction.
    /// </summary>
    public override void OnCursorEnter(GameObject goo)
    {
        switch (goo.name)
        {
            case "ControlSoundIncreaseButton":
                if (isExec(1))
                {
                    isTriggerEnter = true;
                    ChangeGameObjectBG(goo, 1);
                }
                else
                {
                    isTriggerEnter = false;
                    ChangeGameObjectBG(goo, 0);
                }
                break;
            case "ControlSoundReduce":
                if (isExec(0))
                {
                    isTriggerEnter = true;
                    ChangeGameObjectBG(goo, 1);
                }
                else
                {
                    isTriggerEnter = false;
                    ChangeGameObjectBG(goo, 0);
                }
                break; default:
                break;
        }
    }

    public override void OnCursorExit(GameObject goo)
    {
        switch (goo.name)
        {
            case "ControlSoundIncreaseButton":
                ChangeGameObjectBG(goo,0);
                break;
            case "ControlSoundReduce":
                ChangeGameObjectBG(goo, 0);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A reduce (type 0) is possible at levels 1 to 8, and an increase at levels 0 to 7.
    /// </summary>
    private bool isExec(int type)
    {
        int currentSoundValueLevel = getSoundLevelByCurrentValue(getMaxSoundValue(),getCurrentSoundValue() );
        if (type == 0)
        {
            if (currentSoundValueLevel > 0 && currentSoundValueLevel <= 8)
                return true;
            return false;
        }
        else
        {
            if (currentSoundValueLevel >= 0 && currentSoundValueLevel < 8)
                return true;
            return false;
        }
    }
    /// <summary>
    /// Replaces everything after the last underscore: for example, "btn_normal" becomes
    /// "btn_select". A name with no underscore is replaced as a whole, because LastIndexOf returns
    /// -1 and the substring is then empty.
    /// </summary>
    private void ChangeGameObjectBG(GameObject goo,int type)
    {
        UISprite sprite = goo.GetComponent<UISprite>();
        string spriteName = sprite.spriteName;
        if (type == 1)
        {
            spriteName = spriteName.Substring(0, spriteName.LastIndexOf("_") + 1) + "select";
        }
        else
        {
            spriteName = spriteName.Substring(0, spriteName.LastIndexOf("_") + 1) + "normal";
        }
        sprite.spriteName = spriteName;
    }
}
