using UnityEngine;

public class FileAndroidFunUtil
{
    /// <summary>
    /// The storage root, asked of the Android side.
    /// </summary>
    public static string x0bd9c062690a29d()
    {
        AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment");
        return environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory").Call<string>("getPath");
    }
}
