/*
 * Holds one scan result: the folder flag as text, the thumbnail path, the display name, the folder
 * path taken as the current path and the file path. Each value is filled from the JSON reply and
 * joined into a tile's name.
 */
using UnityEngine;
/// <summary>
/// 电影对象
/// </summary>
public class VideoDB
{

    private string isFloder;
                      
    private string thumbnailVideoPath;            
                                                  
    private string fileOrFloderName;

    private string fileRootPath;

    private string filePath;               

    public VideoDB()
	{
	}
   
    public string FilePath
    {
        get { return filePath; }
        set { filePath = value; }
    }

    public string IsFloder
    {
        get { return isFloder; }
        set { isFloder = value; }
    }

    public string ThumbnailVideoPath
    {
        get { return thumbnailVideoPath; }
        set { thumbnailVideoPath = value; }
    }

    public string FileOrFloderName
    {
        get { return fileOrFloderName; }
        set { fileOrFloderName = value; }
    }

    public string FileRootPath
    {
        get { return fileRootPath; }
        set { fileRootPath = value; }
    }
}
