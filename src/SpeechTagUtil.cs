/*
 * Holds the speech screen's shared state as static fields, read and written by the SpeechFunctions
 * handlers and SpeechControlUI; ListeningUI(false) and ReturnStart put groups of them back to
 * these initial values.
 */
using UnityEngine;

public class SpeechTagUtil {
	public static string feedBackString = string.Empty;
	public static string partOfString = string.Empty;
	public static float vec1 = 0.18f;
	public static float vec2 = 0.18f;
	public static int count = 0;
	public static bool listening = false;
	public static bool tagOne1 = true;
	public static bool tagOne2 = false;
	public static bool beginTwo = false;
	public static bool tagTwo1 = true;
	public static bool tagTwo2 = false;
	public static bool countFull = false;
	public static bool isFirstClick = true;
	public static bool tag1 = true;
	public static bool tag2 = true;
	public static bool isTrueEnd = true;
	public static bool isShowSuccess = false;
	public static bool isNullCount = false;
	public static int volumeTag = 0;
	public static int volumeNoNull = 0;
	public static bool isSuccess = false;
	public static bool isFailed = false;
	/// <summary>
	/// netState starts true and is read by each speech handler after its wait.
	/// </summary>
	public static bool netState = true;
	public static bool sendTag = false;
	public static bool fullSendTag = false;
}
