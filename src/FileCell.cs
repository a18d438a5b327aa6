using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gaze handler of the file list, added at run time to every tile, to each tile's open button and
/// to the file-list controls: looking at the open button or a control fills a ring, and when it is
/// full the object's action runs. Looking at a tile reveals its open button.
/// </summary>
public class FileCell : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    //小圆环指示器
    private UISprite mCursorPicSprite;

    // 打开按钮的揭开效果，只有打开按钮有
    private UISprite mItemOpenEnterSprite;

    /// <summary>
    /// 是否开启倒计时
    /// </summary>
    private bool isEnterCountDown;

    void Awake()
    {
        mCursorPicSprite = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        Transform itemOpenEnter = transform.FindChild("ItemOpenEnter");
        if (itemOpenEnter != null)
        {
            mItemOpenEnterSprite = itemOpenEnter.GetComponent<UISprite>();
        }
    }

    void FixedUpdate()
    {
        if (isEnterCountDown)
        {
            // The open button fills its own sprite; the controls fill the cursor ring.
            UISprite fillSprite = mItemOpenEnterSprite != null ? mItemOpenEnterSprite : mCursorPicSprite;
            fillSprite.fillAmount += HandlerVideoPlayEvent.cursorSpeed;
            if (fillSprite.fillAmount >= 1f)
            {
                fillSprite.fillAmount = 0f;
                isEnterCountDown = false;
                HanderButtonSelect();
            }
        }
    }

    /// <summary>
    /// 鼠标进入；翻页动画时不响应
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (FileChooseUtil.isStartAnim)
        {
            return;
        }
        if (isTile())
        {
            //显示打开按钮
            transform.FindChild("MovieItemOpenRoot").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            isEnterCountDown = true;
        }
    }

    /// <summary>
    /// 鼠标移出
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isEnterCountDown = false;
        if (isTile())
        {
            transform.FindChild("MovieItemOpenRoot").localScale = new Vector3(0, 0, 0);
        }
        else if (mItemOpenEnterSprite != null)
        {
            mItemOpenEnterSprite.fillAmount = 0f;
        }
        else
        {
            // Looking away resets the progress, so the full gaze must start over.
            mCursorPicSprite.fillAmount = 0f;
        }
    }

    // A tile's name holds its five fields joined by splitStr.
    private bool isTile()
    {
        return gameObject.name.Contains(FileChooseUtil.splitStr);
    }

    /// <summary>
    /// 根据按钮名称处理事件
    /// </summary>
    private void HanderButtonSelect()
    {
        String name = gameObject.name;
        if (name.Equals("MovieItemOpen"))
        {
            //MovieItemOpen -> MovieItemOpenRoot -> item
            openItem(transform.parent.parent.gameObject.name);
        }
        else if (name.Equals(FileChooseUtil.mControlLeftButtonName) || name.Equals(FileChooseUtil.mControlRightButtonName))
        {
            if (FileChooseUtil.isArrowActive(name))
            {
                int hidePage = Global.currentPage;
                if (name.Equals(FileChooseUtil.mControlLeftButtonName))
                {
                    Global.currentPage--;
                }
                else
                {
                    Global.currentPage++;
                }
                FileChooseUtil.showHidePage(Global.currentPage, hidePage);
            }
        }
        else if (name.Equals(FileChooseUtil.mControlBackButtonName))
        {
            if (FileChooseUtil.isArrowActive(name))
            {
                //上一级文件夹
                openFolder(Global.currentPath.Substring(0, Global.currentPath.LastIndexOf('/')));
            }
        }
        else if (name.Equals(FileChooseUtil.mControlHomeButtonName))
        {
            if (FileChooseUtil.isArrowActive(name))
            {
                openFolder(Global.androidRootPath);
            }
        }
        else if (name.Equals(FileChooseUtil.mControlFeedBackName))
        {
            // The feedback screen is on the FeedBack layer; the cursor stays on the UI layer.
            GameObject.Find("CardboardMain/Head/Main Camera").GetComponent<Camera>().cullingMask = (1 << 8) | (1 << 5);
        }
    }

    /// <summary>
    /// 打开文件夹或播放视频
    /// </summary>
    private static void openItem(String itemName)
    {
        //thumbnailVideoPath  fileOrFloderName  isFloder fileRootPath  filePath
        string[] split = Regex.Split(itemName, FileChooseUtil.splitStr, RegexOptions.IgnoreCase);
        String filePath = split[4];
        if ("true".Equals(split[2])) //文件夹
        {
            openFolder(filePath);
        }
        else//文件
        {
            Global.path = filePath;
            // The view mode and layout saved for this video; nothing saved plays in the cinema.
            String sceneName = CallAndroidUtil.Call<string>("com.miritra.rgbvr.SavePlayerModeUtil", "getSceneName", new object[] { filePath });
            if (sceneName == null)
            {
                sceneName = Global.SceneNameCinema;
            }
            Global.loadName = sceneName;
            Global.movieType = CallAndroidUtil.Call<string>("com.miritra.rgbvr.SavePlayerModeUtil", "getMovieType", new object[] { filePath });
            SMGameEnvironment.Instance.SceneManager.LoadScreen(Global.loadName);
        }
    }

    // A folder opens on its first page.
    private static void openFolder(String path)
    {
        Global.currentPage = 0;
        FileSearch.CallAndroidGetFiles(path);
    }
}
