/*
 * Wraps the Android calls the feedback screen needs: initialising the recognizer, starting and
 * ending recognition, checking the language and network, and posting feedback text. Each call
 * builds new AndroidJavaClass handles and invokes a static Java method, passing
 * UnityPlayer.currentActivity where the Java method takes it.
 */
using UnityEngine;

public class SpeechCallAndroid
{
    //判断语言
    public static void AndroidJudgeLanguage()
    {
        AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.xf.XunfeiActivity");
        playerUse.CallStatic("judgeLanguage");
    }

	//init
	public static void Androidinit ()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// currentActivity is the running Unity activity, which the Java side needs as its context.
		AndroidJavaObject ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.xf.XunfeiActivity");
        playerUse.CallStatic("init", ajo);
    }

	//判断网络状态
	public static void AndroidJudgeNetState()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.rgbvr.UnityCallAndroid");
		playerUse.CallStatic("isNetworkConnected",ajo);
	}

    //开始语音识别
    public static void AndroidStartRecognizer()
    {
        // The language check runs only for Chinese, before recognition starts.
        if (Global.SystemLanguage == "zh")
        {
            AndroidJudgeLanguage();
        }
        Speech.InitPartOfString();
        // Clearing this makes GetResult hold off the success panel until ReturnEnd arrives.
        SpeechTagUtil.isShowSuccess = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.xf.XunfeiActivity");
        playerUse.CallStatic("startRecognizer", ajo);
        // The first-click flag is cleared only after the start call returns without throwing.
        SpeechTagUtil.isFirstClick = false;
    }

    //结束语音识别
    public static void AndroidStopRecognizer()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.xf.XunfeiActivity");
        // endSpeech takes no arguments, so the activity fetched above is not passed.
        playerUse.CallStatic("endSpeech");
    }

    //安卓反馈语音识别
    public static void AndroidSendFeedBack(string feedBack)
    {
        AndroidJavaClass playerUse = new AndroidJavaClass("com.miritra.rgbvr.UnityCallAndroid");
        // The whole feedback string is posted, and the send callbacks report the outcome.
        playerUse.CallStatic("postAdvice",feedBack);
    }
	
}
