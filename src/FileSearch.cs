/*
 * Asks the platform side for a folder listing and turns the JSON reply into the tiles the browser
 * shows. CallAndroidGetFiles destroys the current tiles, records the requested path, shows the
 * loading spinner and starts the search. AndroidReturnData parses the reply into fileVideos, and
 * FileReadyFinsh works out the page count and rebuilds the view through FileChooseUtil. onStart
 * must run first, because it sets the static spinner that CallAndroidGetFiles uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FileSearch : MonoBehaviour
{


    private GameObject mControlLeftButton;
    private GameObject mControlRightButton;
    private GameObject mControlBackButton;
    private GameObject mControlHomeButton;
    private GameObject mControlFeedBackButton;
    private GameObject mFilePathLabel;

    /// <summary>
    /// Static so that the static CallAndroidGetFiles can reach it; null until onStart runs.
    /// </summary>
    private static GameObject mLoading;

    //文件列表
    public static ArrayList fileVideos = new ArrayList();

    /// <summary>
    /// 基础
    /// </summary>
    public void onStart()
    {
        mControlLeftButton = GameObject.Find(FileChooseUtil.mControlLeftButtonName);
        mControlRightButton = GameObject.Find(FileChooseUtil.mControlRightButtonName);
        mControlBackButton = GameObject.Find(FileChooseUtil.mControlBackButtonName);
        mControlHomeButton = GameObject.Find(FileChooseUtil.mControlHomeButtonName);
        mControlFeedBackButton = GameObject.Find(FileChooseUtil.mControlFeedBackName);
        mFilePathLabel = GameObject.Find(FileChooseUtil.mFilePathLabelName);

        mLoading = GameObject.Find("Loading");
        mLoading.SetActive(true);
        StartCoroutine(loadingFunction());
    }


    /// <summary>
    /// file初始化，调用Android搜索指定路径下的文件
    /// </summary>
    public static void CallAndroidGetFiles(string path)
    {

        // Only the tile objects are destroyed here; the thumbnail list is emptied later by
        // createListObject.
        ArrayList fileStrs = FileChooseUtil.gameObjectsAll;
        //清楚上一个文件类别的元素
        for (int i = 0; i < fileStrs.Count; i++)
        {
            UnityEngine.Object.Destroy(fileStrs[i] as GameObject);
        }
        FileChooseUtil.gameObjectsAll.Clear();

        // An empty folder keeps the path it was asked for (null is the storage root).
        Global.currentPath = path ?? Global.androidRootPath;

        //打开 渐变
        mLoading.SetActive(true);

        //Android调用
        CallAndroidUtil.Call("com.miritra.rgbvr.FileHandlerUnity", "unitySearch", new object[] { path });
    }


    //获取Android返回的数据--扫描结果
    private void FileReadyFinsh()
    {
          // For a non-empty folder, the path comes from the first result and pages = ceiling(count
          // / pageSize), e.g. 17 results give 2 + 1 = 3. An empty folder has 0 pages. currentPage
          // is used as it stands.
          mLoading.SetActive(false);  //结束Loading
        ArrayList results = fileVideos;
        int resultCount = results.Count;

        //-------判断当前文件夹是否包含电影小于8个------
        if (resultCount > 0)
        {
            // The current path is taken from the first result when the folder is not empty.
            VideoDB videoOne = results[0] as VideoDB;

            Global.currentPath = videoOne.FileRootPath;

            if (resultCount % Global.pageSize == 0)
            {
                Global.pageCount = resultCount / Global.pageSize;
            }
            else
            {
                Global.pageCount = resultCount / Global.pageSize + 1;
            }
        }
        else
        {
            Global.pageCount = 0;
        }

        FileChooseUtil.createListObject(results);
        // 9999 means there is no old page to hide.
        FileChooseUtil.showHidePage(Global.currentPage, 9999);
        FileChooseUtil.arrowChange();
        FileChooseUtil.setFolderPath();
    }


    //扫描文件夹,从这个回调中返回结果
    public void AndroidReturnData(String result)
    {
        // Each reply replaces the previous list; every field becomes a string, so the folder flag
        // is later compared as text.
        fileVideos.Clear();
        JsonData datas =JsonMapper.ToObject(result);
        for (int i = 0; i < datas.Count; i++)
        {
            VideoDB videoInfo = new VideoDB();
            videoInfo.IsFloder =   datas[i]["isFloder"] + string.Empty;
            videoInfo.ThumbnailVideoPath = datas[i]["thumbnailVideoPath"] + string.Empty;
            videoInfo.FileOrFloderName = datas[i]["fileOrFloderName"] + string.Empty;
            videoInfo.FileRootPath = datas[i]["fileRootPath"] + string.Empty;
            videoInfo.FilePath = datas[i]["filePath"] + string.Empty;
            fileVideos.Add(videoInfo);
        }
        FileReadyFinsh();
    }

    //转状态
    private IEnumerator loadingFunction()
    {
             // Spins the loading icon a full turn about z every 0.7 s and repeats without end; the
             // coroutine itself ends after one frame.
             LeanTween.rotateAround(mLoading, new Vector3(0, 0, 1f), 360f, 0.7f).setRepeat(-1);
        yield return 1;
    }

    /// <summary>
    /// Shows or hides all six cached controls together.
    /// </summary>
    private void ShowButton(bool isShow)
    {
        mControlLeftButton.SetActive(isShow);
        mControlRightButton.SetActive(isShow);
        mControlBackButton.SetActive(isShow);
        mControlHomeButton.SetActive(isShow);
        mControlFeedBackButton.SetActive(isShow);
        mFilePathLabel.SetActive(isShow);
    }
}
