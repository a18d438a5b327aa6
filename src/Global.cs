/*
 * Shared static state: the current folder, page and page count, the root path, and constants such
 * as the page size and scene names. Some values come from platform calls on first use.
 */
using System;

public class Global
{

    public static int currentPage = 0;
    public static int pageCount = 0;

    public static string androidRootPath = FileAndroidFunUtil.x0bd9c062690a29d();  
    /// <summary>
    /// Null until a folder is requested; setFolderPath treats null as the root.
    /// </summary>
    public static string currentPath = null;

    // 加载的 unity 场景
    public static string loadName = "Cinema";

    public static string path = "aaa";

    public static bool isFileFromExternal = false;

    public static bool isRotation = false;

    public static String movieType = null;
    public static String SystemLanguage = TextStringUtil.getLanguage();

    // 每页显示的数量
    public const int pageSize = 8;

    // 场景Unity
    public const String SceneNameCinema = "Cinema";
    public const String SceneNameAround = "Around";
    public const String SceneNameFileChoose = "FileChoose";
    public const String SceneNameHalfAround = "HalfAround";

    // 存在config.txt 文件
    public static bool existtxt = false;

    public static int playType = 0;
    public static string ChannelId = CallAndroidUtil.Call<string>("com.miritra.rgbvr.UnityCallAndroid", "getChannelId");

   
}
