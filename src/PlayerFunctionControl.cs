/*
 * Handles two groups of player buttons. Three layout buttons change how the current video is
 * split, and three mode buttons load the Around, HalfAround or Cinema scene. In each group the
 * chosen button has a sprite name ending in 1 and a filled front sprite, while the others end in 2
 * with empty fronts. Each choice passes the file path, layout and scene name to an Android save
 * call. pressing highlights a button, callBtn acts on it, and cancelForgBtn removes the highlight,
 * coordinated through the isExecFuntion flag.
 */
using UnityEngine;

public class PlayerFunctionControl : PlayerKernelControl
{
  private MediaPlayerCtrlEx player;
  private GameObject defaultLayoutBtn;
  private GameObject topDownLayoutBtn;
  private GameObject leftRightLayoutBtn;
  private GameObject control360ModeOnBtn;
  private GameObject control180ModeOnBtn;
  private GameObject controlDefaultModeOnBtn;
  private GameObject changeScreenBtn;
  /// <summary>
  /// Front sprites whose fillAmount is 1 for the chosen button and 0 for the others.
  /// </summary>
  private GameObject defaultLayoutFront;
  private GameObject topDownLayoutFront;
  private GameObject leftRightLayoutFront;
  private GameObject control360ModeOnFront;
  private GameObject control180ModeOnFront;
  private GameObject controlDefaultModeOnFront;
  private GameObject changeScreenFront;
  /// <summary>
  /// True once the current press has produced a choice or hit an already-chosen button;
  /// cancelForgBtn then leaves the sprite alone.
  /// </summary>
  private bool isExecFuntion;
  private GameObject rootSubtitle;
  private GameObject subtitleLabel;

  /// <summary>
  /// initComponent must run before defaultInit, which marks buttons found there and calls
  /// player.setPlayType.
  /// </summary>
  public PlayerFunctionControl(MediaPlayerCtrlEx player)
  {
    this.initComponent();
    this.player = player;
    this.defaultInit();
  }

  public override void initComponent()
  {
    this.defaultLayoutBtn = GameObject.Find("ControlDefaultLayoutButton");
    this.AddComponent(this.defaultLayoutBtn);
    this.defaultLayoutFront = GameObject.Find("ControlDefaultLayoutFront");
    this.topDownLayoutBtn = GameObject.Find("ControlTopDownLayoutButton");
    this.AddComponent(this.topDownLayoutBtn);
    this.topDownLayoutFront = GameObject.Find("ControlTopDownLayoutFront");
    this.leftRightLayoutBtn = GameObject.Find("ControlLeftRightLayoutButton");
    this.AddComponent(this.leftRightLayoutBtn);
    this.leftRightLayoutFront = GameObject.Find("ControlLeftRightLayoutFront");
    this.control360ModeOnBtn = GameObject.Find("Control360ModeOnButton");
    this.AddComponent(this.control360ModeOnBtn);
    this.control360ModeOnFront = GameObject.Find("Control360ModeOnFront");
    this.control180ModeOnBtn = GameObject.Find("Control180ModeOnButton");
    this.AddComponent(this.control180ModeOnBtn);
    this.control180ModeOnFront = GameObject.Find("Control180ModeOnFront");
    this.controlDefaultModeOnBtn = GameObject.Find("ControlDefaultModeOnButton");
    this.AddComponent(this.controlDefaultModeOnBtn);
    this.controlDefaultModeOnFront = GameObject.Find("ControlDefaultModeOnFront");
    this.rootSubtitle = GameObject.Find("UIRootSubtitle");
    this.subtitleLabel = GameObject.Find("Subtitle_Label");
  }

  /// <summary>
  /// First marks the layout matching the player's playType: BT and TB both mark top-down, and LR
  /// and RL both mark left-right. If Global.movieType is set, a known value overrides that mark and
  /// also sets the player's play type; an unknown value keeps the first mark.
  /// </summary>
  public void defaultInit()
  {
    if (MediaPlayerCtrlEx.PLAY_MODE_DEFAULT == MediaPlayerCtrlEx.playType)
      this.changeButtonOrFrone(this.defaultLayoutFront, this.defaultLayoutBtn);
    else if (MediaPlayerCtrlEx.PLAY_MODE_BT == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_TB == MediaPlayerCtrlEx.playType)
      this.changeButtonOrFrone(this.topDownLayoutFront, this.topDownLayoutBtn);
    else if (MediaPlayerCtrlEx.PLAY_MODE_LR == MediaPlayerCtrlEx.playType || MediaPlayerCtrlEx.PLAY_MODE_RL == MediaPlayerCtrlEx.playType)
      this.changeButtonOrFrone(this.leftRightLayoutFront, this.leftRightLayoutBtn);
    if (Global.movieType == null)
      return;
    switch (Global.movieType)
    {
      case "default":
        this.changeButtonOrFrone(this.defaultLayoutFront, this.defaultLayoutBtn);
        this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_DEFAULT);
        break;
      case "leftRight":
        this.changeButtonOrFrone(this.leftRightLayoutFront, this.leftRightLayoutBtn);
        this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_LR);
        break;
      case "topDown":
        this.changeButtonOrFrone(this.topDownLayoutFront, this.topDownLayoutBtn);
        this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_TB);
        break;
    }
  }

  /// <summary>
  /// Global.loadName is set before savePlayerMode runs, so the new scene name is what gets saved.
  /// </summary>
  private void Control360ModeFun()
  {
    Global.loadName = "Around";
    SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
    this.changeButtonOrFroneBy360(this.control360ModeOnFront, this.control360ModeOnBtn);
    this.savePlayerMode();
  }

  private void Control180ModeFun()
  {
    Global.loadName = "HalfAround";
    SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
    this.changeButtonOrFroneBy360(this.control180ModeOnFront, this.control180ModeOnBtn);
    this.savePlayerMode();
  }

  private void ControlDefaultModeFun()
  {
    Global.loadName = "Cinema";
    SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
    this.changeButtonOrFroneBy360(this.controlDefaultModeOnFront, this.controlDefaultModeOnBtn);
    this.savePlayerMode();
  }

  /// <summary>
  /// Reads the position before switching play type, then plays and seeks back so the video
  /// continues from the same point. Global.movieType is set before saving so the stored layout
  /// matches.
  /// </summary>
  private void DefaultLayoutFun()
  {
    int seekPosition = this.player.GetSeekPosition();
    this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_DEFAULT);
    this.player.Play();
    this.player.SeekTo(seekPosition);
    this.changeButtonOrFrone(this.defaultLayoutFront, this.defaultLayoutBtn);
    Global.movieType = "default";
    this.savePlayerMode();
  }

  private void LeftRightLayoutFun()
  {
    int seekPosition = this.player.GetSeekPosition();
    this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_LR);
    this.player.Play();
    this.player.SeekTo(seekPosition);
    this.changeButtonOrFrone(this.leftRightLayoutFront, this.leftRightLayoutBtn);
    Global.movieType = "leftRight";
    this.savePlayerMode();
  }

  private void TopDownLayoutFun()
  {
    int seekPosition = this.player.GetSeekPosition();
    this.player.setPlayType(MediaPlayerCtrlEx.PLAY_MODE_TB);
    this.player.Play();
    this.player.SeekTo(seekPosition);
    this.changeButtonOrFrone(this.topDownLayoutFront, this.topDownLayoutBtn);
    Global.movieType = "topDown";
    this.savePlayerMode();
  }

  private void savePlayerMode()
  {
    // Concatenating string.Empty turns a null movieType into an empty string for the call.
    CallAndroidUtil.Call("com.miritra.rgbvr.SavePlayerModeUtil", "setPlayerMode", Global.path, Global.movieType + string.Empty, Global.loadName);
  }

  /// <summary>
  /// Does nothing if either argument is null. Otherwise resets all three layout fronts to empty and
  /// buttons to their ...2 sprites, fills the chosen front and swaps the last character of its
  /// button's sprite to 1, e.g. default_layout2 becomes default_layout1. Setting isExecFuntion
  /// stops cancelForgBtn from undoing this.
  /// </summary>
  private void changeButtonOrFrone(GameObject front, GameObject button)
  {
    if (front == null || button == null)
      return;
    this.defaultLayoutFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.leftRightLayoutFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.topDownLayoutFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.topDownLayoutBtn.GetComponent<UISprite>().spriteName = "top_down_layout2";
    this.defaultLayoutBtn.GetComponent<UISprite>().spriteName = "default_layout2";
    this.leftRightLayoutBtn.GetComponent<UISprite>().spriteName = "left_right_layout2";
    front.GetComponent<UISprite>().fillAmount = 1f;
    string spriteName = button.GetComponent<UISprite>().spriteName;
    button.GetComponent<UISprite>().spriteName = spriteName.Substring(0, spriteName.Length - 1) + "1";
    this.isExecFuntion = true;
    // Of the three layout sprites, only default_layout1 contains default, so it alone gets the
    // farther, larger subtitle placement.
    if (button.GetComponent<UISprite>().spriteName.Contains("default"))
      this.changSubtitle(true);
    else
      this.changSubtitle(false);
  }

  /// <summary>
  /// Keeps x and y of the subtitle root and sets its world z: 16 with label scale 10 for the plain
  /// layout, 6 with scale 5 otherwise.
  /// </summary>
  private void changSubtitle(bool isDefault)
  {
    Vector3 position = this.rootSubtitle.transform.position;
    if (isDefault)
    {
      this.rootSubtitle.transform.position = new Vector3(position.x, position.y, 16f);
      this.subtitleLabel.transform.localScale = new Vector3(10f, 10f, 10f);
    }
    else
    {
      this.rootSubtitle.transform.position = new Vector3(position.x, position.y, 6f);
      this.subtitleLabel.transform.localScale = new Vector3(5f, 5f, 5f);
    }
  }

  /// <summary>
  /// Same selection pattern for the mode group, without the subtitle step.
  /// </summary>
  private void changeButtonOrFroneBy360(GameObject front, GameObject button)
  {
    if (front == null || button == null)
      return;
    this.control360ModeOnFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.control180ModeOnFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.controlDefaultModeOnFront.GetComponent<UISprite>().fillAmount = 0.0f;
    this.control180ModeOnBtn.GetComponent<UISprite>().spriteName = "ModeHalfAround2";
    this.control360ModeOnBtn.GetComponent<UISprite>().spriteName = "ModeAround2";
    this.controlDefaultModeOnBtn.GetComponent<UISprite>().spriteName = "ModeDefault2";
    front.GetComponent<UISprite>().fillAmount = 1f;
    string spriteName = button.GetComponent<UISprite>().spriteName;
    button.GetComponent<UISprite>().spriteName = spriteName.Substring(0, spriteName.Length - 1) + "1";
    this.isExecFuntion = true;
  }

  /// <summary>
  /// Dispatches on the GameObject's name; names not listed are ignored.
  /// </summary>
  public override void callBtn(GameObject goo)
  {
    switch (goo.name)
    {
      case "ControlDefaultLayoutButton":
        this.DefaultLayoutFun();
        break;
      case "ControlTopDownLayoutButton":
        this.TopDownLayoutFun();
        break;
      case "ControlLeftRightLayoutButton":
        this.LeftRightLayoutFun();
        break;
      case "Control360ModeOnButton":
        this.Control360ModeFun();
        break;
      case "Control180ModeOnButton":
        this.Control180ModeFun();
        break;
      case "ControlDefaultModeOnButton":
        this.ControlDefaultModeFun();
        break;
    }
  }

  /// <summary>
  /// Flips the highlight from pressing back off, but only when the press made no choice and did not
  /// hit an already-chosen button.
  /// </summary>
  public override void cancelForgBtn(GameObject goo)
  {
    switch (goo.name)
    {
      case "ControlDefaultLayoutButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.defaultLayoutBtn);
        break;
      case "ControlTopDownLayoutButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.topDownLayoutBtn);
        break;
      case "ControlLeftRightLayoutButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.leftRightLayoutBtn);
        break;
      case "Control360ModeOnButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.control360ModeOnBtn);
        break;
      case "Control180ModeOnButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.control180ModeOnBtn);
        break;
      case "ControlDefaultModeOnButton":
        if (this.isExecFuntion)
          break;
        this.ChangeGameObjectBG(this.controlDefaultModeOnBtn);
        break;
    }
  }

  /// <summary>
  /// Clears isExecFuntion for the new press. An already-chosen button keeps its sprite; any other
  /// button flips from 2 to 1 as a highlight.
  /// </summary>
  public override void pressing(GameObject goo)
  {
    this.isExecFuntion = false;
    switch (goo.name)
    {
      case "ControlDefaultLayoutButton":
        if (!this.isChooseForName(this.defaultLayoutBtn))
          break;
        this.ChangeGameObjectBG(this.defaultLayoutBtn);
        break;
      case "ControlTopDownLayoutButton":
        if (!this.isChooseForName(this.topDownLayoutBtn))
          break;
        this.ChangeGameObjectBG(this.topDownLayoutBtn);
        break;
      case "ControlLeftRightLayoutButton":
        if (!this.isChooseForName(this.leftRightLayoutBtn))
          break;
        this.ChangeGameObjectBG(this.leftRightLayoutBtn);
        break;
      case "Control360ModeOnButton":
        if (!this.isChooseForName(this.control360ModeOnBtn))
          break;
        this.ChangeGameObjectBG(this.control360ModeOnBtn);
        break;
      case "Control180ModeOnButton":
        if (!this.isChooseForName(this.control180ModeOnBtn))
          break;
        this.ChangeGameObjectBG(this.control180ModeOnBtn);
        break;
      case "ControlDefaultModeOnButton":
        if (!this.isChooseForName(this.controlDefaultModeOnBtn))
          break;
        this.ChangeGameObjectBG(this.controlDefaultModeOnBtn);
        break;
    }
  }

  /// <summary>
  /// Any 1 in the sprite name counts as chosen. For a chosen button it sets isReady to false and
  /// marks the press as handled, so cancel leaves the sprite alone.
  /// </summary>
  private bool isChooseForName(GameObject goo)
  {
    if (goo.GetComponent<UISprite>().spriteName.Contains("1"))
    {
      PlayerKernelControl.isReady = false;
      this.isExecFuntion = true;
      return false;
    }
    return true;
  }

  /// <summary>
  /// Swaps the last character: a name containing 1 gets a final 2, and any other name gets a final
  /// 1. Example: ModeAround2 becomes ModeAround1, and back again on the next call.
  /// </summary>
  private void ChangeGameObjectBG(GameObject goo)
  {
    string spriteName = goo.GetComponent<UISprite>().spriteName;
    if (spriteName.Contains("1"))
    {
      goo.GetComponent<UISprite>().spriteName = spriteName.Substring(0, spriteName.Length - 1) + "2";
    }
    else
    {
      goo.GetComponent<UISprite>().spriteName = spriteName.Substring(0, spriteName.Length - 1) + "1";
    }
  }
}
