using UnityEngine;

/// <summary>
/// Calls into the app's Android side by class name: Call goes through a new object of the class,
/// CallStatic through the class itself.
/// </summary>
public class CallAndroidUtil
{
    public static T Call<T>(string className, string methodName, params object[] args)
    {
        return new AndroidJavaObject(className).Call<T>(methodName, args);
    }

    public static void Call(string className, string methodName, params object[] args)
    {
        new AndroidJavaObject(className).Call(methodName, args);
    }

    public static T CallStatic<T>(string className, string methodName, params object[] args)
    {
        return new AndroidJavaClass(className).CallStatic<T>(methodName, args);
    }

    public static void CallStatic(string className, string methodName, params object[] args)
    {
        new AndroidJavaClass(className).CallStatic(methodName, args);
    }

    // 当前的Activity
    public static AndroidJavaObject getContext()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }
}
