using UnityEngine;
using System.IO;
using System;
using System.Collections;

/// <summary>
/// Scene entry point: finds the controls, lays out the buttons, then asks Android for the current
/// folder.
/// </summary>
public class FileInit : FileSearch
{

    // The thumbnail loads still running, by file URL; each is read once it is done.
    private Hashtable thumbnailLoads = new Hashtable();

    // Use this for initialization
    void Start()
    {

        // 基础
        onStart();
        //画出footer按钮位置
        FileChooseUtil.createButton();
        //文件初始化化 搜索
        CallAndroidGetFiles(Global.currentPath);

        SpeechCallAndroid.AndroidJudgeNetState();
    }

    // Update is called once per frame
    void Update()
    {

        // Polls every frame for thumbnails that were still missing when their tile was made, and
        // swaps them in once the file exists and its load is done.
        for (int i = 0; i < FileChooseUtil.gameObjectsAll.Count; i++)
        {
            UITexture movieItemUITexture = FileChooseUtil.gameObjectsItemUITexture[i] as UITexture;
            //取到图片这个对象的文件夹绝对路径 替换掉自己的texture 
            if (movieItemUITexture.mainTexture.name.Equals("default"))
            {
                String itemName = movieItemUITexture.name;
                String relativelyUrl = itemName.Replace("file://", string.Empty);

                if (File.Exists(relativelyUrl))
                {
                    WWW www = thumbnailLoads[itemName] as WWW ?? new WWW(itemName);
                    thumbnailLoads[itemName] = www;
                    if (www.isDone)
                    {
                        thumbnailLoads.Remove(itemName);
                        if (www.bytes.Length != 0)
                        {
                            Texture2D texture = new Texture2D(0, 0);
                            texture.LoadImage(www.bytes);
                            movieItemUITexture.mainTexture = texture;
                        }
                        www.Dispose();
                    }
                }
            }
        }
    }
}
