/*
 * Drives a screen-brightness control made of an increase button, a reduce button and an
 * eight-segment level bar. Brightness is read and written through static Android calls. A raw
 * value maps to a level from 0 to 8 in steps of 31, and a level maps back to 31 times the level. A
 * click moves one level, writes the new value, redraws the bar, then shows the button as selected
 * only if another step in that direction is still possible. Pressing only recolours the button;
 * cancelling restores the normal sprite.
 */
using System.Collections;
using UnityEngine;

public class PlayerBrightnessControl : PlayerKernelControl
{
  /// <summary>
  /// The eight bar sprites in order; index 0 is the segment lit from level 1 upward.
  /// </summary>
  private ArrayList spriteBrightness = new ArrayList();

  /// <summary>
  /// Draws the bar from the device's current value, so it matches the device before any click.
  /// </summary>
  public PlayerBrightnessControl()
  {
    this.initComponent();
    this.initBrightnessUI(this.getScreenBrightness());
  }

  public override void initComponent()
  {
    this.AddComponent(GameObject.Find("PlayerCtrlRoot/UIRootChooseLayout/ControlBrightnessIncreaseButton"));
    this.AddComponent(GameObject.Find("PlayerCtrlRoot/UIRootChooseLayout/ControlBrightnessReduceButton"));
    for (int index = 1; index <= 8; ++index)
      this.spriteBrightness.Add(GameObject.Find("PlayerCtrlRoot/UIRootChooseLayout/ControlBrightnessLevel" + index).GetComponent<UISprite>());
  }

  /// <summary>
  /// type 1 raises the level and any other value lowers it, clamped to 0..8. Example: a device
  /// value of 100 gives level 4; increasing gives level 5, which is written as 155 and redrawn.
  /// </summary>
  private void settingBrightness(int type)
  {
    int currentBrightnessLevel = this.getBrightnessLevelByCurrentValue(this.getScreenBrightness());
    if (type == 1)
    {
      if (currentBrightnessLevel < 8)
        ++currentBrightnessLevel;
    }
    else if (currentBrightnessLevel > 0)
      --currentBrightnessLevel;
    int brightnessSetValueByCurrentLevel = this.getBrightnessSetValueByCurrentLevel(currentBrightnessLevel);
    this.setScreenBrightness(brightnessSetValueByCurrentLevel);
    this.initBrightnessUI(brightnessSetValueByCurrentLevel);
  }

  /// <summary>
  /// Segments below the level get the filled sprite and the rest get the background sprite; level 0
  /// empties the bar.
  /// </summary>
  private void initBrightnessUI(int brightnessValue)
  {
    int brightnessLevelByCurrentValue = this.getBrightnessLevelByCurrentValue(brightnessValue);
    for (int index = brightnessLevelByCurrentValue; index < this.spriteBrightness.Count; ++index)
      ((UISprite) this.spriteBrightness[index]).spriteName = "sound_bg";
    for (int index = 0; index < brightnessLevelByCurrentValue; ++index)
      ((UISprite) this.spriteBrightness[index]).spriteName = "brightness_front";
  }

  /// <summary>
  /// Example: 62 is an exact multiple and gives 2; 0 gives 0; 20 gives 1; 100 gives 100/31+1 = 4;
  /// 255 gives 9, capped to 8. The cap applies only to values that are not multiples of 31.
  /// </summary>
  private int getBrightnessLevelByCurrentValue(int currentBrightnessValue)
  {
    int step = 31;
    int level;
    if (currentBrightnessValue % step == 0)
      level = currentBrightnessValue / step;
    else if (currentBrightnessValue < step)
    {
      level = 1;
    }
    else
    {
      level = currentBrightnessValue / step + 1;
      if (level > 8)
        level = 8;
    }
    return level;
  }

  private int getBrightnessSetValueByCurrentLevel(int currentBrightnessLevel)
  {
    return 31 * currentBrightnessLevel;
  }

  private void setScreenBrightness(int value)
  {
    CallAndroidUtil.CallStatic("com.miritra.rgbvr.filechoose.PlayerUtils", "setScreenBrightness", CallAndroidUtil.getContext(), value);
  }

  private int getScreenBrightness()
  {
    return CallAndroidUtil.CallStatic<int>("com.miritra.rgbvr.filechoose.PlayerUtils", "getScreenBrightness", CallAndroidUtil.getContext());
  }

  public override void callBtn(GameObject goo)
  {
    switch (goo.name)
    {
      case "ControlBrightnessIncreaseButton":
        this.settingBrightness(1);
        // isReady comes from the level after the step, so at the top end the increase button goes
        // back to normal.
        PlayerKernelControl.isReady = this.isExec(1);
        if (PlayerKernelControl.isReady)
        {
          this.ChangeGameObjectBG(goo, 1);
          break;
        }
        this.ChangeGameObjectBG(goo, 0);
        break;
      case "ControlBrightnessReduceButton":
        this.settingBrightness(0);
        PlayerKernelControl.isReady = this.isExec(0);
        if (PlayerKernelControl.isReady)
        {
          this.ChangeGameObjectBG(goo, 1);
          break;
        }
        this.ChangeGameObjectBG(goo, 0);
        break;
    }
  }

  public override void pressing(GameObject goo)
  {
    switch (goo.name)
    {
      case "ControlBrightnessIncreaseButton":
        PlayerKernelControl.isReady = this.isExec(1);
        if (PlayerKernelControl.isReady)
        {
          this.ChangeGameObjectBG(goo, 1);
          break;
        }
        this.ChangeGameObjectBG(goo, 0);
        break;
      case "ControlBrightnessReduceButton":
        PlayerKernelControl.isReady = this.isExec(0);
        if (PlayerKernelControl.isReady)
        {
          this.ChangeGameObjectBG(goo, 1);
          break;
        }
        this.ChangeGameObjectBG(goo, 0);
        break;
    }
  }

  public override void cancelForgBtn(GameObject goo)
  {
    switch (goo.name)
    {
      case "ControlBrightnessIncreaseButton":
        this.ChangeGameObjectBG(goo, 0);
        break;
      case "ControlBrightnessReduceButton":
        this.ChangeGameObjectBG(goo, 0);
        break;
    }
  }

  /// <summary>
  /// Returns whether another step in the direction of type is possible: reduce needs a level above
  /// 0, and increase needs a level below 8. The value is read 50 more times, and only the last
  /// reading is used.
  /// </summary>
  private bool isExec(int type)
  {
    int brightnessLevel = this.getBrightnessLevelByCurrentValue(this.getScreenBrightness());
    for (int index = 0; index < 50; ++index)
      brightnessLevel = this.getBrightnessLevelByCurrentValue(this.getScreenBrightness());
    if (type == 0)
    {
      if (brightnessLevel > 0 && brightnessLevel <= 8)
        return true;
      return false;
    }
    if (brightnessLevel >= 0 && brightnessLevel < 8)
      return true;
    return false;
  }

  /// <summary>
  /// Replaces everything after the last underscore with select or normal, e.g. x_normal becomes
  /// x_select. A name with no underscore becomes just select or normal.
  /// </summary>
  private void ChangeGameObjectBG(GameObject goo, int type)
  {
    string spriteName = goo.GetComponent<UISprite>().spriteName;
    if (type == 1)
      spriteName = spriteName.Substring(0, spriteName.LastIndexOf("_") + 1) + "select";
    else
      spriteName = spriteName.Substring(0, spriteName.LastIndexOf("_") + 1) + "normal";
    goo.GetComponent<UISprite>().spriteName = spriteName;
  }
}
