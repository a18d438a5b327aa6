/*
 * Lays out and animates a paged grid of folder and video tiles in 3D space, and keeps the arrows,
 * buttons and path label in step with the current page and folder. createButton must run first. It
 * fills gameObjectsArrow in a fixed order that arrowChange and isArrowActive read by index, and it
 * stores the path label height. createListObject then builds one tile per result, with every page
 * in the same slots and at zero scale. showHidePage tweens the chosen page in and the previous one
 * out. Each tile carries its metadata in its name, joined by splitStr and split again when read.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class FileChooseUtil : MonoBehaviour
{

    /// <summary>
    /// Every tile of the current folder across all pages, in result order, so tile k belongs to
    /// page k / Global.pageSize.
    /// </summary>
    public static ArrayList gameObjectsAll = new ArrayList();

    /// <summary>
    /// Filled by createButton in this order: 0 left, 1 right, 2 back, 3 home, 4 feedback, 5 path
    /// label; arrowChange and isArrowActive depend on these indices.
    /// </summary>
    public static ArrayList gameObjectsArrow = new ArrayList();

    /// <summary>
    /// Each tile's thumbnail texture is appended together with its tile, so index i here matches
    /// gameObjectsAll[i]; FileInit's Update walks both lists with the same index.
    /// </summary>
    public static ArrayList gameObjectsItemUITexture = new ArrayList();

    // item间距
    private static float spacing = 1.25f;

    // 距离底部距离
    private const float L = 5f;

    // 第一个元素位置
    private static float fristObjX = -3.125f;

    // 水平翻转
    private static float yRotate = 0f;

    // 放大
    private static float scale =  5.5f* Screen.width / 1920;

    //item，文件夹 断开的标识符
    public const String splitStr = "<-miritra->";

    //定义间隙
    private static float delta = 0.07f;

    //定义限界
    private const float zObj = 5f;

    private static  UIScrollBar scrollBar;

    //箭头
    public const String mControlLeftButtonName = "ControlLeftButton";
    public const String mControlRightButtonName = "ControlRightButton";
    public const String mControlBackButtonName = "ControlBackButton";
    public const String mFilePathLabelName = "FilePathLabel";
    public const String mControlHomeButtonName = "ControlHomeButton";
    public const String mControlFeedBackName = "ControlFeedBackButton";
    /// <summary>
    /// Set by createButton and reused by setFolderPath to put the label back at this height, so
    /// createButton has to run before setFolderPath.
    /// </summary>
    private static float filePathY;

    /// <summary>
    /// True while a page switch is tweening; cleared when a tile of the shown page finishes its
    /// position tween.
    /// </summary>
    public static bool isStartAnim;

    /// <summary>
    /// 页面效果 
    /// showPage  被显示的Page
    /// hidePage  被隐藏的Page
    /// </summary>
    public static void showHidePage(int showPage, int hidePage)
    {
        // Slides the tiles of showPage in and those of hidePage out over 0.3 s; page p owns
        // indices p*pageSize to p*pageSize+pageSize-1, e.g. page 1 with pageSize 8 is indices 8 to
        // 15.
        GameObject mCursorPicObject = GameObject.Find("point");
        //判断前进和后退
        bool isForward = false;
        // A higher page number means paging forward: the new page enters from +x and the old one
        // leaves toward -x; equal numbers count as backward.
        if (showPage > hidePage)
        {
            isForward = true;
        }
        else
        {
            isForward = false;
        }


        //切换左右偏移
        float oneWidth = 6000;

        //开始标识为true
        isStartAnim = true;

        for (int i = 0; i < gameObjectsAll.Count; i++)
        {
            GameObject item = gameObjectsAll[i] as GameObject;
            // Field 2 of the name built in createMovieObject is the folder flag text.
            string[] split = Regex.Split(item.name, FileChooseUtil.splitStr, RegexOptions.IgnoreCase);

            bool isFolder;
            if ("true".Equals(split[2])) //文件夹
            {
                isFolder = true;
            }
            else//文件
            {
                isFolder = false;
            }

            if (i >= showPage * Global.pageSize && i < showPage * Global.pageSize + Global.pageSize)
            {
                Vector3 postionItem = item.transform.localPosition;
                if (isForward)
                {
                    // The tile jumps 6000 units aside first, then tweens back to its saved
                    // position, so it slides in.
                    item.transform.localPosition = new Vector3(postionItem.x + oneWidth, postionItem.y, postionItem.z);
                }
                else
                {
                    item.transform.localPosition = new Vector3(postionItem.x - oneWidth, postionItem.y, postionItem.z);
                }

                TweenPosition position = TweenPosition.Begin(item, 0.3f, new Vector3(postionItem.x, postionItem.y, postionItem.z));

                TweenScale scaleTween = null;
                if (isFolder)
                {
                    // Folders are drawn 7% smaller and a further 5% shorter: with scale 5.5 that
                    // is (5.115, 4.84, 5.115).
                    scaleTween = TweenScale.Begin(item, 0.3f, new Vector3(scale * (1f - delta), scale * (1f - delta - 0.05f), scale * (1f - delta)));
                }
                else
                {
                    scaleTween = TweenScale.Begin(item, 0.3f, new Vector3(scale, scale, scale));
                }

                //回调
                EventDelegate.Set(position.onFinished, () =>
                {
                    // When the slide ends, the final position and scale are set directly and the
                    // cursor may respond again.
                    item.transform.localPosition = postionItem;
                    if (isFolder)
                    {
                        item.transform.localScale = new Vector3(scale * (1f - delta), scale * (1f - delta - 0.05f), scale * (1f - delta));
                    }
                    else
                    {
                        item.transform.localScale = new Vector3(scale, scale, scale);
                    }
                    
                    //上下文件动画完成，鼠标可以响应进入
                    isStartAnim = false;
                });
            }
            else if (hidePage != 9999 && i >= hidePage * Global.pageSize && i < hidePage * Global.pageSize + Global.pageSize)
            {
                // 9999 is passed when no page should be hidden; otherwise the old page slides out
                // the opposite way and shrinks to zero.
                Vector3 postionItem = item.transform.localPosition;
                TweenPosition position;
                if (isForward)
                {
                    position = TweenPosition.Begin(item, 0.3f, new Vector3(postionItem.x - oneWidth, postionItem.y, postionItem.z));
                }
                else
                {
                    position = TweenPosition.Begin(item, 0.3f, new Vector3(postionItem.x + oneWidth, postionItem.y, postionItem.z));
                }

                TweenScale scaleTween = TweenScale.Begin(item, 0.3f, new Vector3(0f, 0f, 0f));

                //回调
                EventDelegate.Set(position.onFinished, () =>
                {
                    // The tile returns to its slot but stays at zero scale, invisible until its
                    // page is shown again, since all pages share the same slots.
                    item.transform.localPosition = postionItem;
                    item.transform.localScale = new Vector3(0f, 0f, 0f);
                });


            }
        }

        //翻页时，左右箭头动画效果
        arrowChange();
    }

    //箭头是否激活
    public static bool isArrowActive(string arrowName)
    {
        // Reads the active state of the named control at its fixed gameObjectsArrow index; the
        // result stays false unless that control is active.
        bool isActvie = false;
        if (arrowName.Equals(mControlBackButtonName))
        {
            GameObject back = gameObjectsArrow[2] as GameObject;
            if (back.activeSelf)
            {
                isActvie = true;
            }
        }
        if (arrowName.Equals(mControlFeedBackName))
        {
          
        }
        if (arrowName.Equals(mControlHomeButtonName))
        {
            GameObject home = gameObjectsArrow[3] as GameObject;
            if (home.activeSelf)
            {
                isActvie = true;
            }
        }
        if (arrowName.Equals(mControlLeftButtonName))
        {
            GameObject left = gameObjectsArrow[0] as GameObject;
            if (left.activeSelf)
            {
                isActvie = true;
            }
        }
        if (arrowName.Equals(mControlRightButtonName))
        {
            GameObject right = gameObjectsArrow[1] as GameObject;
            if (right.activeSelf)
            {
                isActvie = true;
            }
        }
        return isActvie;
    }

    //根据当前页和路径设置箭头及按钮的显示
    public static void arrowChange()
    {
        GameObject left = gameObjectsArrow[0] as GameObject;
        GameObject right = gameObjectsArrow[1] as GameObject;
        GameObject back = gameObjectsArrow[2] as GameObject;
        GameObject home = gameObjectsArrow[3] as GameObject;

        // Both arrows start on and the checks below switch them off; order matters, because the
        // single-page check comes last and overrides the others.
        right.SetActive(true);
        left.SetActive(true);
        if (Global.currentPage == Global.pageCount - 1)
        {
            left.SetActive(true);  //开启左翻以供用户查看当前页面图片信息
            right.SetActive(false);
        }
        if (Global.currentPage == 0)
        {
            left.SetActive(false);
            right.SetActive(true); //开启以供用户查看当前页面图片信息
        }

        // When all tiles fit on one page, an empty folder included, neither arrow shows: 8 or
        // fewer tiles with pageSize 8.
        if (Global.pageSize >= gameObjectsAll.Count)
        {
            left.SetActive(false);
            right.SetActive(false);
        }

        // At the root folder back and home are hidden; any other path shows both.
        if (Global.currentPath == Global.androidRootPath)
        {
            back.SetActive(false);
            home.SetActive(false);
        }
        else
        {
            back.SetActive(true); //开启以供用户查看当前页面图片信息
            home.SetActive(true); //开启以供用户查看当前页面图片信息
        }
    }



    //创建电影实体
    private static void createMovieObject(Vector3 vectorPosition, float yRotate, VideoDB video)
    {
        //所有电影的父级
        GameObject movies = GameObject.Find("Movies");
        // Builds one tile from the MovieItem prefab, sets it up as a folder or a file, loads its
        // thumbnail and label, and registers it in both lists.
        GameObject MovieFrame = (GameObject)Instantiate(Resources.Load("MovieItem")); 

        //电影相关
        Transform folderBG = MovieFrame.transform.FindChild("MovieItem").transform.FindChild("FolderBG");
        Transform fileBG = MovieFrame.transform.FindChild("MovieItem").transform.FindChild("FileBG");
        Transform movieThumbnail = MovieFrame.transform.FindChild("MovieItem").transform.FindChild("MovieThumbnail");
        UITexture movieThumbnailUITexture = movieThumbnail.GetComponent<UITexture>();

        //电影名字
        UILabel movieItemNameUILabel = MovieFrame.transform.FindChild("MovieItem").FindChild("MovieName").GetComponent<UILabel>();
        //相机动画那张图片
        UISprite chooseSprite = MovieFrame.transform.FindChild("MovieItem").FindChild("ChooseSprite").GetComponent<UISprite>(); //只有视频使用
        chooseSprite.fillAmount = 0f;

        //视频OR播放 揭开效果
        UISprite normalSprite = MovieFrame.transform.FindChild("MovieItemOpenRoot").FindChild("MovieItemOpen").FindChild("ItemOpenNormal").GetComponent<UISprite>();
        UISprite enterSprite = MovieFrame.transform.FindChild("MovieItemOpenRoot").FindChild("MovieItemOpen").FindChild("ItemOpenEnter").GetComponent<UISprite>();

        // Only the exact text "false" makes a file tile; any other value takes the folder branch.
        if (video.IsFloder.Equals("false"))
        {
            folderBG.GetComponent<UISprite>().fillAmount = 0f;
            fileBG.GetComponent<UISprite>().fillAmount = 1f;

            // Only "en" picks the English overlay sprite; every other language uses the default
            // one.
            if ("zh".Equals(Global.SystemLanguage))
            {
                normalSprite.spriteName = "file_open_normal";
            }else if("en".Equals(Global.SystemLanguage))
            {
                normalSprite.spriteName = "file_open_normal_english";
            }else
            {
                normalSprite.spriteName = "file_open_normal";
            }
            enterSprite.spriteName = "file_open_enter";
            normalSprite.fillAmount = 1f;
            enterSprite.fillAmount = 0f;
        }
        else
        {
            //只有视频有动画 相机
            MovieFrame.transform.FindChild("MovieItem").FindChild("ChooseSprite").GetComponent<UISprite>().color = Color.white; 

            folderBG.GetComponent<UISprite>().fillAmount = 1f;
            fileBG.GetComponent<UISprite>().fillAmount = 0f;

            if ("zh".Equals(Global.SystemLanguage))
            {
                normalSprite.spriteName = "folder_open_normal";
            }
            else if ("en".Equals(Global.SystemLanguage))
            {
                normalSprite.spriteName = "folder_open_normal_english";
            }
            else
            {
                normalSprite.spriteName = "folder_open_normal";
            }
            enterSprite.spriteName = "folder_open_enter";
            normalSprite.fillAmount = 1f;
            enterSprite.fillAmount = 0f;
        }

        // The open overlay starts at zero scale.
        MovieFrame.transform.FindChild("MovieItemOpenRoot").transform.localScale = new Vector3(0, 0, 0);

       
        //绘制icon
        String url = "file:///" + Application.persistentDataPath + "/" + video.FileOrFloderName + ".miritra";
        // The thumbnail is read from persistentDataPath by item name plus a fixed extension.
        WWW www = new WWW(url);

        // With no bytes, the default texture is used and named "default", and the UITexture object
        // is renamed to the file URL; FileInit's Update looks for both to retry the load later.
        if (www.bytes.Length == 0)  //图片不存在
        {
            movieThumbnailUITexture.mainTexture = Resources.Load("file_default") as Texture2D;
            movieThumbnailUITexture.mainTexture.name = "default";
            movieThumbnailUITexture.name = url; //保存图片url地址
        }
        else   //从files目录读取图片形状渲染到GameObject上
        {
            Texture2D texture = new Texture2D(0, 0);
            texture.LoadImage(www.bytes);
            movieThumbnailUITexture.mainTexture = texture;
            movieThumbnailUITexture.mainTexture.name = video.ThumbnailVideoPath + ".miritra"; //保存图片url地址
        }
        www.Dispose();

        // Names longer than 14 characters are cut to their first 10; shorter ones lose everything
        // from the last dot. For example, "holiday_clip.mp4" (16) shows "holiday_cl" and
        // "clip.mp4" shows "clip".
        if (video.FileOrFloderName.Length > 14)
        {
            movieItemNameUILabel.text = video.FileOrFloderName.Substring(0, 10);
        }
        else if (video.FileOrFloderName.Contains("."))
        {
            int indexOf = video.FileOrFloderName.LastIndexOf('.');
            movieItemNameUILabel.text = video.FileOrFloderName.Substring(0, indexOf);
        }
        else
        {
            movieItemNameUILabel.text = video.FileOrFloderName;
        }

        // Position is set after parenting, as a world coordinate; the zero scale keeps the tile
        // hidden until showHidePage scales it.
        MovieFrame.transform.parent = movies.transform;
        MovieFrame.transform.position = vectorPosition;
        MovieFrame.transform.localScale = new Vector3(0f, 0f, 0f);
        // yRotate is multiplied onto the prefab's rotation rather than replacing it.
        MovieFrame.transform.rotation *= Quaternion.Euler(new Vector3(0, yRotate, 0));

        //单独区分每个item
        //thumbnailVideoPath  fileOrFloderName  isFloder fileRootPath  filePath
        MovieFrame.name = video.ThumbnailVideoPath + splitStr + video.FileOrFloderName + splitStr + video.IsFloder + splitStr + video.FileRootPath + splitStr + video.FilePath;

        //添加点击事件
        MovieFrame.AddComponent<FileCell>();
        MovieFrame.transform.FindChild("MovieItemOpenRoot").FindChild("MovieItemOpen").gameObject.AddComponent<FileCell>();

        //所有 item添加
        gameObjectsAll.Add(MovieFrame);

        //需要替换
        gameObjectsItemUITexture.Add(movieThumbnailUITexture);
    }

    /// <summary>
    /// 定位GameObject
    /// </summary>
    private static void settingButtonPostion(Vector3 vectorPosition, float yRotate, String findName)
    {
        // Places a scene object found by name, scales it to the shared scale, turns it by yRotate
        // on top of its current rotation, gives it FileCell and appends it to gameObjectsArrow.
        GameObject GO = GameObject.Find(findName);
        GO.transform.position = vectorPosition;
        GO.transform.localScale = new Vector3(scale, scale, scale);
        GO.transform.rotation *= Quaternion.Euler(new Vector3(0, yRotate, 0));

        GO.name = findName;

        //添加点击事件
        GO.AddComponent<FileCell>();

        gameObjectsArrow.Add(GO);
    }

    /// <summary>
    /// 电影对象列表
    /// </summary>
    public static void createListObject(ArrayList fileThumbnails)
    {
        // The lists are emptied but no tile is destroyed here; CallAndroidGetFiles destroys the
        // old tiles before a scan.
        gameObjectsAll.Clear();                                                                                                                                                                                                 
        gameObjectsItemUITexture.Clear();

        int moviePage = fileThumbnails.Count / 2;
        float yObj = 0f;
        // i counts from 1, so i % pageSize of 1 to 4 is the top row and 5 to 7 or 0 the bottom
        // row; e.g. i = 6 sits low at y = -0.75, and i = 9 starts the next page high at y = 0.75.
        for (int i = 1; i <= fileThumbnails.Count; i++)
        {
            VideoDB video = fileThumbnails[i - 1] as VideoDB;  //获得电影对象属性实体
            if (i % Global.pageSize == 0 || i % Global.pageSize > 4)
            {
                yObj = spacing * -0.6f;
            }
            else
            {
                yObj = spacing * 0.6f;
            }

            measureGameObject(i, yObj, video);
        }
    }

    /// <summary>
    /// 计算item的位置和旋转并创建
    /// </summary>
    private static void measureGameObject(int i, float yObj, VideoDB video)
    {
        // Position in the page picks rotation and depth: slots 1 and 5 turn -15 degrees, slots 4
        // and 0 turn 15, both at z = 4.82; the middle slots face forward at z = 5.
        float yTest = 0.18f;
        float zObj = L;
        if (i % Global.pageSize == 1 || i % Global.pageSize == 5)
        {
            yRotate = -15f;
            zObj = L - yTest;
        }
        else if (i % Global.pageSize == 4 || i % Global.pageSize == 0)
        {
            yRotate = 15f;
            zObj = L - yTest;
        }
        else
        {
            yRotate = 0f;
            zObj = L;
        }

        float folderDeltaPositionY = 0.03f;

        //  从1到4
        i %= 4;
        //  i等于0则改为4
        if (i == 0) i = 4;

        // i is now the column 1 to 4 (i % 4, with 0 read as 4), so x = -3.125 + column * 1.25;
        // e.g. i = 6 gives column 2 at x = -0.625. Folders sit 0.03 lower.
        if (video.IsFloder.Equals("true"))
        {
            //是文件夹的position Y减0.03
            createMovieObject(new Vector3(fristObjX + i % Global.pageSize * spacing, yObj - folderDeltaPositionY, zObj), yRotate, video);
        }
        else
        {
            createMovieObject(new Vector3(fristObjX + i % Global.pageSize * spacing, yObj, zObj), yRotate, video);
        }
    }
    ///<summary>
    ///设置绝对路径
    ///</summary>
    public static void setFolderPath()
    {
        // A null currentPath is shown as the root, and the root prefix is replaced by the
        // localized "local_video" text.
        String textStr = Global.currentPath;

        if (textStr == null)
        {
            textStr = Global.androidRootPath;
        }
        UILabel mFilePathLabel = GameObject.Find(mFilePathLabelName).GetComponent<UILabel>();
        GameObject.Find(mFilePathLabelName).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        textStr = textStr.Replace(Global.androidRootPath, TextStringUtil.getString("local_video"));

        string[] split2 = textStr.Split('/');

        int totalMaxLength = 40;
        int textMaxLength = 8;
        // Paths of 40 or more characters keep the first segment and cut each later one longer than
        // 8 characters to 8 plus "...", e.g. "X/Documents/Downloads/Collections/HolidayTrip" (45)
        // becomes "X/Document.../Download.../Collecti.../HolidayT...".
        if (textStr.Length >= totalMaxLength)  
        {
            string showText = split2[0] + "/";
            for(int i = 1; i < split2.Length; i++)
            {
                if (split2[i].Length > textMaxLength)
                {
                    showText = showText + split2[i].Substring(0, textMaxLength) + ".../";
                }
                else
                {
                    showText = showText + split2[i] + "/";
                }
               
            }
            // Drops the trailing slash that each segment adds.
            mFilePathLabel.text = showText.Substring(0, showText.Length - 1);
        }
        else
        {
            mFilePathLabel.text = textStr;
        }

       GameObject.Find(mFilePathLabelName).transform.position = new Vector3(0, filePathY, L);
    }
    /// <summary>
    /// 创建返回按钮 左翻 右翻
    /// </summary>
    public static void createButton()
    {
        // Registration order below fixes the gameObjectsArrow indices. The arrows sit at x =
        // -3.125 and 3.125, turned -40 and 40 degrees. Back, feedback and home are at y = -2.1875
        // and z = 5.2, and the path label is above at y = 1.5625.
        gameObjectsArrow.Clear();

        float x = 0.625f;
        float zArrow = L;
        float start_x = -3f * x;
        float start_z = zArrow;
        float rotateY = -40f;
        settingButtonPostion(new Vector3(start_x + -2 * x, 0, start_z), rotateY, mControlLeftButtonName);

        rotateY = 40f;
        settingButtonPostion(new Vector3(start_x + 8 * x, 0, start_z), rotateY, mControlRightButtonName);

        settingButtonPostion(new Vector3(-1, -x * 3.5f, start_z + 0.2f), 0, mControlBackButtonName);
         settingButtonPostion(new Vector3(1, -x * 3.5f, start_z +  0.2f), 0, mControlHomeButtonName);

         settingButtonPostion(new Vector3(0, -x * 3.5f, start_z + 0.2f), 0, mControlFeedBackName);

        settingButtonPostion(new Vector3(0, x * 2.5f, start_z + 0 ), 0, mFilePathLabelName);
        filePathY = x * 2.5f;
    }
}
