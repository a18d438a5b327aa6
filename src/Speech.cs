/*
 * Runs a voice feedback screen that is worked by resting a cursor on buttons. Every button carries
 * its own Speech component, and all of them share the static widget references and the
 * SpeechTagUtil flags. Start finds and labels the widgets, then passes the activity to the Android
 * bridge. On each fixed step the cursor ring fills while it rests on a button and clicks when
 * full, the 100-character counter updates, and the listening ripple advances once. String
 * callbacks deliver volume, recognized text, end, error, network and send results, and these
 * append text, switch panels and schedule delayed show or hide steps through Invoke.
 */
using System;
using UnityEngine;

public class Speech : MonoBehaviour
{
    /// <summary>
    /// Every widget field is static, so all Speech instances share one set of references. Each
    /// instance's Start assigns them again with the same scene objects.
    /// </summary>
    public static UILabel titleUILabel;
    public static UISprite cursorBgSprite;
    public static GameObject qqLabel;
    public static UILabel qqUILabel;
    public static GameObject businessLabel;
    public static UILabel businessUILabel;
    public static GameObject businessENLabel;
    public static UILabel businessENUILabel;
    public static GameObject feedBackLabel;
    public static UILabel feedBackText;
    public static GameObject clickBeginSpeechButton;
    public static UISprite beginSpeechButtonSprite;
    public static GameObject clickBeginSpeechLabel;
    public static UILabel clickBeginSpeechUILabel;
    public static GameObject listeningLabel;
    public static UILabel listeningUILabel;
    public static GameObject headset;
    public static GameObject backGroundOne;
    public static UISprite backGroundOneSprite;
    public static GameObject backGroundTwo;
    public static UISprite backGroundTwoSprite;
    public static GameObject clickContinueSpeechTwoButton;
    public static UISprite clickContinueSpeechTwoSprite;
    public static GameObject continueTwoLabel;
    public static UILabel continueTwoUILabel;
    public static GameObject clickSendButton;
    public static UISprite clickSendSprite;
    public static GameObject sendLabel;
    public static UILabel sendUILabel;
    public static GameObject clickSayAgainButton;
    public static UISprite clickSayAgainSprite;
    public static GameObject sayAgainLabel;
    public static UILabel sayAgainUILabel;
    public static GameObject clickEmptyButton;
    public static UISprite clickEmptySprite;
    public static GameObject emptyLabel;
    public static UILabel emptyUILabel;
    public static GameObject failedLabel;
    public static UILabel failedUILabel;
    public static GameObject promptContinueLabel;
    public static UILabel promptContinueUILabel;
    public static GameObject successLabel;
    public static UILabel successUILabel;
    public static GameObject netLabel;
    public static UILabel netUILabel;
    public static GameObject clickContinueSpeechButton;
    public static UISprite clickContinueSpeechSprite;
    public static GameObject continueLabel;
    public static UILabel continueUILabel;
    public static GameObject retryLabel;
    public static UILabel retryUILabel;
    public static GameObject failedRecognizerLabel;
    public static UILabel failedRecognizerUILabel;
    public static GameObject continueNetLabel;
    public static UILabel continueNetUILabel;
	public static GameObject returnStart;
	public static UISprite returnStartSprite;
	public static GameObject camera;
	public static GameObject fullCountLabel;
	public static UILabel fullCountUILabel;
	public static GameObject allFullCountLabel;
	public static UILabel allFullCountUILabel;
	public static GameObject fullSend;
	public static UISprite fullSendSprite;
	public static GameObject fullSendLabel;
	public static UILabel fullSendUILabel;
	/// <summary>
	/// This is per instance, so only the button the cursor is on accumulates fill.
	/// </summary>
	private bool isCursorIn=false;
	/// <summary>
	/// Starts at -1 so that the first fixed step, whose Time.time cannot be negative, always
	/// animates.
	/// </summary>
	private static float animatedAt = -1;

	// Use this for initialization
	void Start ()
	{
        //初始化UI
        InitGameObject();
	}

    //初始化UI
    private void InitGameObject()
    {
        // GameObject.Find returns null when a path does not match the scene hierarchy, and the
        // GetComponent call on the same line then throws. Renaming or moving a widget breaks this.
        titleUILabel = GameObject.Find("UIRootFeedBack/TitleLabel").GetComponent<UILabel>();
        titleUILabel.text = TextStringUtil.getString("feedback_title");
        qqLabel = GameObject.Find("UIRootFeedBack/QQLabel");
        qqUILabel = qqLabel.GetComponent<UILabel>();
        // The bracketed hex tag colours the caption, and [-] ends the colour, so the number that
        // follows keeps the label's default colour.
        qqUILabel.text = "[9595b6]" + TextStringUtil.getString("qq") + "[-]" + TextStringUtil.getString("qq_number");
        businessLabel = GameObject.Find("UIRootFeedBack/BusinessLabel");
        businessUILabel = businessLabel.GetComponent<UILabel>();
        businessUILabel.text = "[9595b6]" + TextStringUtil.getString("business") + "[-]" + TextStringUtil.getString("business_email");
        businessENLabel = GameObject.Find("UIRootFeedBack/BusinessENLabel");
        businessENUILabel = businessENLabel.GetComponent<UILabel>();
        businessENUILabel.text = "[9595b6]" + TextStringUtil.getString("business") + "[-]" + TextStringUtil.getString("business_email");

        // Both business labels get the same text. Only one stays visible, chosen by language.
        // Scaling to zero is the hiding method used throughout this class.
        if (Global.SystemLanguage=="zh")
        {
            businessENLabel.transform.localScale = new Vector3(0,0,0);
        }
        else
        {
            businessLabel.transform.localScale = new Vector3(0, 0, 0);
        }

        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", Global.ChannelId);

        feedBackLabel = GameObject.Find("UIRootFeedBack/ControlFeedBack/Label");
        feedBackText = feedBackLabel.GetComponent<UILabel>();
        clickBeginSpeechButton = GameObject.Find("UIRootFeedBack/ClickBeginSpeechButton");
        beginSpeechButtonSprite = clickBeginSpeechButton.GetComponent<UISprite>();
        clickBeginSpeechLabel = GameObject.Find("UIRootFeedBack/ClickBeginSpeechLabel");
        clickBeginSpeechUILabel = clickBeginSpeechLabel.GetComponent<UILabel>();
        clickBeginSpeechUILabel.text = "[9595b6]" + TextStringUtil.getString("click_begin_speech") + "[-]";
        listeningLabel = GameObject.Find("UIRootFeedBack/ListeningLabel");
        listeningUILabel = listeningLabel.GetComponent<UILabel>();
        listeningUILabel.text = "[9595b6]" + TextStringUtil.getString("listening") + "[-]";
        headset = GameObject.Find("UIRootFeedBack/Headset");
        backGroundOne = GameObject.Find("UIRootFeedBack/BackGroundOne");
        backGroundOneSprite = backGroundOne.GetComponent<UISprite>();
        backGroundTwo = GameObject.Find("UIRootFeedBack/BackGroundTwo");
        backGroundTwoSprite = backGroundTwo.GetComponent<UISprite>();
        // The listening state starts hidden. The ring objects it may affect are assigned on the
        // lines just above.
        SpeechControlUI.ListeningUI(false);
        clickContinueSpeechTwoButton = GameObject.Find("UIRootFeedBack/ClickContinueSpeechTwoButton");
        clickContinueSpeechTwoSprite = clickContinueSpeechTwoButton.GetComponent<UISprite>();
        continueTwoLabel = GameObject.Find("UIRootFeedBack/ContinueTwoLabel");
        continueTwoUILabel = continueTwoLabel.GetComponent<UILabel>();
        continueTwoUILabel.text = "[9595b6]" + TextStringUtil.getString("continue") + "[-]";
        clickSendButton = GameObject.Find("UIRootFeedBack/ClickSendButton");
        clickSendSprite = clickSendButton.GetComponent<UISprite>();
        sendLabel = GameObject.Find("UIRootFeedBack/SendLabel");
        sendUILabel = sendLabel.GetComponent<UILabel>();
        sendUILabel.text = "[9595b6]" + TextStringUtil.getString("feedback_send") + "[-]";
        clickSayAgainButton = GameObject.Find("UIRootFeedBack/ClickSayAgainButton");
        clickSayAgainSprite = clickSayAgainButton.GetComponent<UISprite>();
        sayAgainLabel = GameObject.Find("UIRootFeedBack/SayAgainLabel");
        sayAgainUILabel = sayAgainLabel.GetComponent<UILabel>();
        sayAgainUILabel.text = "[9595b6]" + TextStringUtil.getString("say_again") + "[-]";
        clickEmptyButton = GameObject.Find("UIRootFeedBack/ClickEmptyButton");
        clickEmptySprite = clickEmptyButton.GetComponent<UISprite>();
        emptyLabel = GameObject.Find("UIRootFeedBack/EmptyLabel");
        emptyUILabel = emptyLabel.GetComponent<UILabel>();
        emptyUILabel.text = "[9595b6]" + TextStringUtil.getString("empty") + "[-]";
        failedLabel = GameObject.Find("UIRootFeedBack/ControlFeedBack/FailedLabel");
        failedUILabel = failedLabel.GetComponent<UILabel>();
        failedUILabel.text = TextStringUtil.getString("feedback_failed");
        // Result labels all start hidden and are shown later by scaling them back to 1.
        failedLabel.transform.localScale = new Vector3(0, 0, 0);
        promptContinueLabel = GameObject.Find("UIRootFeedBack/ControlFeedBack/PromptContinueLabel");
        promptContinueUILabel = promptContinueLabel.GetComponent<UILabel>();
        promptContinueUILabel.text = TextStringUtil.getString("continue_net");
        promptContinueLabel.transform.localScale = new Vector3(0, 0, 0);
        successLabel = GameObject.Find("UIRootFeedBack/ControlFeedBack/SuccessLabel");
        successUILabel = successLabel.GetComponent<UILabel>();
        successUILabel.text = TextStringUtil.getString("feedback_success");
        successLabel.transform.localScale = new Vector3(0, 0, 0);
        netLabel = GameObject.Find("UIRootFeedBack/ControlFeedBack/NetLabel");
        netUILabel = netLabel.GetComponent<UILabel>();
        netUILabel.text = TextStringUtil.getString("continue_net");
        netLabel.transform.localScale = new Vector3(0, 0, 0);
        SpeechControlUI.SuccessRecognizerUI(false);
        retryLabel = GameObject.Find("UIRootFeedBack/RetryLabel");
        retryUILabel = retryLabel.GetComponent<UILabel>();
        // Error captions use a different colour tag from the usual caption colour.
        retryUILabel.text = "[ff0033]" + TextStringUtil.getString("retry") + "[-]";
        failedRecognizerLabel = GameObject.Find("UIRootFeedBack/FailedRecognizerLabel");
        failedRecognizerUILabel = failedRecognizerLabel.GetComponent<UILabel>();
        failedRecognizerUILabel.text = "[ff0033]" + TextStringUtil.getString("failed_recognizer") + "[-]";
        clickContinueSpeechButton = GameObject.Find("UIRootFeedBack/ClickContinueSpeechButton");
        clickContinueSpeechSprite = clickContinueSpeechButton.GetComponent<UISprite>();
        continueLabel = GameObject.Find("UIRootFeedBack/ContinueLabel");
        continueUILabel = continueLabel.GetComponent<UILabel>();
        continueUILabel.text = "[9595b6]" + TextStringUtil.getString("continue") + "[-]";
        continueNetLabel = GameObject.Find("UIRootFeedBack/ContinueNetLabel");
        continueNetUILabel = continueNetLabel.GetComponent<UILabel>();
        continueNetUILabel.text = TextStringUtil.getString("continue_net");
        continueNetLabel.transform.localScale = new Vector3(0, 0, 0);
        SpeechControlUI.FailedRecognizerUI(false);
		// These two are found by bare name rather than under UIRootFeedBack. Find then returns any
		// active object with that name.
		fullCountLabel=GameObject.Find("FullCountLabel");
		fullCountUILabel = fullCountLabel.GetComponent<UILabel>();
		allFullCountLabel = GameObject.Find("AllFullCountLabel");
		allFullCountUILabel = allFullCountLabel.GetComponent<UILabel>();
		allFullCountUILabel.text = "[9595b6]"+TextStringUtil.getString("hundred") + "[-]";
		fullSend = GameObject.Find("UIRootFeedBack/ClickFullSendButton");
		fullSendSprite = fullSend.GetComponent<UISprite>();
		fullSendLabel = GameObject.Find("UIRootFeedBack/FullSendLabel");
		fullSendUILabel = fullSendLabel.GetComponent<UILabel>();
		fullSendUILabel.text = "[9595b6]" + TextStringUtil.getString("feedback_send") + "[-]";
		SpeechControlUI.FullCountUI(false);
        cursorBgSprite = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        // An empty ring means no dwell is in progress when the screen opens.
        cursorBgSprite.fillAmount = 0;
        returnStart = GameObject.Find("UIRootFeedBack/ReturnStart");
        returnStartSprite = returnStart.GetComponent<UISprite>();
        camera = GameObject.Find("CardboardMain/Head/Main Camera");
        // The Android recognizer is initialised last, after every widget the callbacks use has
        // been assigned.
        SpeechCallAndroid.Androidinit();
    }

    void FixedUpdate ()
    {
        // Order within the step is cursor dwell, then the word limit, then the ripple.
        ControlCursor();
        WordLimit();
        // The ripple's state is shared, so it advances once a step, not once for each button's Speech.
        if (animatedAt != Time.time)
        {
            animatedAt = Time.time;
            SpeechAnimation();
        }
	}

    //控制光标
    private void ControlCursor()
    {
        // The ring grows by 0.0067 per fixed step. It reaches 1 after about 150 steps, which is
        // about 3 seconds at Unity's default 0.02 s step.
        if (isCursorIn)
        {
			// While isNullCount is set, the send button's ring does not grow, so resting on it
			// never clicks.
			if(SpeechTagUtil.isNullCount==true&&this.gameObject.name=="ClickSendButton")
			{}
			else
			{
				cursorBgSprite.fillAmount += 0.0067f;
			}

            if (cursorBgSprite.fillAmount >= 1)
            {
                // The fill is reset and the flag cleared before Click, so the same dwell cannot
                // fire twice.
                cursorBgSprite.fillAmount = 0;
                isCursorIn = false;
                Click();
            }
        }
    }

	//字数限制控制
	private void WordLimit()
	{
		// While text exists and the limit has not been hit, the counter shows the clamped length.
		// For example, 137 characters display as "100/".
		if(SpeechTagUtil.feedBackString.Length>0&&SpeechTagUtil.countFull==false)
		{
			// tag1 is a one-shot flag that shows the counter and the text when the first text
			// arrives. The send handlers set it again.
			if(SpeechTagUtil.tag1==true)
			{
				fullCountLabel.transform.localScale=new Vector3(1,1,1);
				allFullCountLabel.transform.localScale=new Vector3(1,1,1);
				feedBackLabel.transform.localScale = new Vector3(1,1,1);
				SpeechTagUtil.tag1=false;
			}
			if(SpeechTagUtil.feedBackString.Length<=100)
			{
				SpeechTagUtil.count=SpeechTagUtil.feedBackString.Length;
			}
			else
			{
				SpeechTagUtil.count=100;
			}

            fullCountUILabel.text = SpeechTagUtil.count + "/";
		}
		// tag2 makes the full-limit handling run once, even though every Speech instance calls
		// WordLimit every step.
		if (SpeechTagUtil.feedBackString.Length >= 100 && SpeechTagUtil.tag2 == true)
		{
			// Clearing isTrueEnd keeps a pending MatchResult from showing the success panel after
			// the limit is reached.
			SpeechTagUtil.isTrueEnd=false;
			// countFull stops the counter block above from updating until FullSendExcute clears
			// it.
			SpeechTagUtil.countFull = true;
			SpeechCallAndroid.AndroidStopRecognizer();
			SpeechControlUI.SuccessRecognizerUI(false);
			SpeechControlUI.ListeningUI(false);
			SpeechControlUI.FullCountUI (true);
			SpeechTagUtil.tag2=false;
		}
		
	}

    //语音说话动画
    private void SpeechAnimation()
    {
        // The ripple grows only while the volume callbacks report speech and the count is under
        // 100.
        if (SpeechTagUtil.listening == true && SpeechTagUtil.count < 100)
        {
            // Ring one grows 0.001 per step. Going from 0.18 to 1 takes 820 steps, during which
            // the alpha falls from 0.56 by 0.00066 per step to about 0.02.
            SpeechTagUtil.vec1 += 0.001f;
            backGroundOne.transform.localScale = new Vector3(SpeechTagUtil.vec1, SpeechTagUtil.vec1, SpeechTagUtil.vec1);
            // tagOne1 and tagOne2 make the alpha reset to 0.56 once at the start of each cycle,
            // and the alpha then fades.
            if (SpeechTagUtil.tagOne1 == true)
            {
                backGroundOneSprite.alpha = 0.56f;
                SpeechTagUtil.tagOne1 = false;
                SpeechTagUtil.tagOne2 = true;
            }
            if (SpeechTagUtil.tagOne2 == true)
            {
                backGroundOneSprite.alpha -= 0.00066f;
            }

            if (SpeechTagUtil.vec1 >= 1)
            {
                backGroundOneSprite.transform.localScale = new Vector3(0, 0, 0);
                SpeechTagUtil.vec1 = 0.18f;
                SpeechTagUtil.tagOne1 = true;
                SpeechTagUtil.tagOne2 = false;
            }

            // Ring two starts once ring one passes 0.6, about 420 steps into a cycle, so it trails
            // ring one by about half a cycle.
            if (SpeechTagUtil.vec1 >= 0.6f)
            {
                SpeechTagUtil.beginTwo = true;
            }

            if (SpeechTagUtil.beginTwo == true)
            {
                SpeechTagUtil.vec2 += 0.001f;
                backGroundTwo.transform.localScale = new Vector3(SpeechTagUtil.vec2, SpeechTagUtil.vec2, SpeechTagUtil.vec2);
                if (SpeechTagUtil.tagTwo1 == true)
                {
                    backGroundTwoSprite.alpha = 0.56f;
                    SpeechTagUtil.tagTwo1 = false;
                    SpeechTagUtil.tagTwo2 = true;
                }
                if (SpeechTagUtil.tagTwo2 == true)
                {
                    backGroundTwoSprite.alpha -= 0.00066f;
                }

                // Clearing beginTwo stops ring two, but it starts again on any step where vec1 is
                // still at or above 0.6.
                if (SpeechTagUtil.vec2 >= 1)
                {
                    backGroundTwoSprite.transform.localScale = new Vector3(0, 0, 0);
                    SpeechTagUtil.vec2 = 0.18f;
                    SpeechTagUtil.tagTwo1 = true;
                    SpeechTagUtil.tagTwo2 = false;
                    SpeechTagUtil.beginTwo = false;
                }
            }
        }
    }

    //接收网络状态
    private void NetState(string state)
    {
        // Any text containing "false" counts as offline. Everything else, including an empty
        // string, counts as online.
        if (state.Contains("false"))
        {
            SpeechTagUtil.netState = false;
        }
        else
        {
            SpeechTagUtil.netState = true;
        }
    }

    //接受音量
    private void GetVolume(string volume)
    {
        // int.Parse throws on text that is not an integer, so the caller must send plain digits.
        int tempVolume = int.Parse(volume);
        if (tempVolume == 0)
        {
            // volumeTag counts silent readings. It is reset only in the branch below, once speech
            // has been confirmed.
            SpeechTagUtil.volumeTag = SpeechTagUtil.volumeTag + 1;
        }
        // A fifth silent reading stops the ripple and resets both rings. For example, readings 3,
        // 4, 0, 0, 0, 0, 0 set listening to true at the 4 and false at the last 0.
        if (SpeechTagUtil.volumeTag >= 5 && tempVolume == 0)
        {
            SpeechTagUtil.listening = false;
            SpeechTagUtil.volumeNoNull = 0;
            backGroundOne.transform.localScale = new Vector3(0, 0, 0);
            backGroundOneSprite.alpha = 0;
            backGroundTwo.transform.localScale = new Vector3(0, 0, 0);
            backGroundTwoSprite.alpha = 0;
            SpeechTagUtil.vec1 = 0.18f;
            SpeechTagUtil.vec2 = 0.18f;
        }
        else
        {
            if (tempVolume != 0)
            {
                SpeechTagUtil.volumeNoNull = SpeechTagUtil.volumeNoNull + 1;
            }
            // Two non-zero readings are needed before listening starts. This filters out single
            // noise spikes.
            if (SpeechTagUtil.volumeNoNull >= 2)
            {
                if (tempVolume != 0)
                {
                    SpeechTagUtil.volumeTag = 0;
                }
                SpeechTagUtil.listening = true;
            }
        }
    }

    //发送成功
    private void SendSuccess()
    {
        // The result flag is set first, then passed to whichever send path is active.
        SpeechTagUtil.isSuccess = true;
        if (SpeechTagUtil.sendTag == true)
        {
            // SendSuccessExcute clears isSuccess. If both send tags are set, FullSendExcute then
            // sees no success.
            SendSuccessExcute();
        }
        if (SpeechTagUtil.fullSendTag == true)
        {
            FullSendExcute();
        }
    }

    //发送失败
    private void SendFailed()
    {
        // Failure uses the same dispatch as success. Each handler checks isSuccess and isFailed to
        // decide what it shows.
        SpeechTagUtil.isFailed = true;
        if (SpeechTagUtil.sendTag == true)
        {
            SendSuccessExcute();
        }
        if (SpeechTagUtil.fullSendTag == true)
        {
            FullSendExcute();
        }
    }

    //发送结果执行
    private void SendSuccessExcute()
    {
        if (SpeechTagUtil.isSuccess)
        {
            // After a successful send, all text is cleared and tag1 and tag2 are set again, so the
            // counter and limit handling work for the next message.
            InitFeedBackString();
            InitPartOfString();
            fullCountUILabel.text = string.Empty;
            fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            SpeechTagUtil.tag1 = true;
            SpeechTagUtil.tag2 = true;
            SpeechControlUI.SuccessRecognizerUI(false);
            SpeechControlUI.ClickBeginSpeechUI(true);
            SpeechTagUtil.count = 0;
            SpeechTagUtil.isSuccess = false;
            successLabel.transform.localScale = new Vector3(1, 1, 1);
            // Invoke looks up the method by its name string, so renaming HideSuccessLabel would
            // stop the label from hiding, and the compiler would not report it.
            Invoke("HideSuccessLabel", 1.6f);
        }
        // On failure, the text is kept in feedBackString so it can be sent again. It is only
        // hidden behind the failure label for 1.6 s.
        if (SpeechTagUtil.isFailed)
        {
            failedLabel.transform.localScale = new Vector3(1, 1, 1);
            feedBackLabel.transform.localScale = new Vector3(0, 0, 0);
            fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            Invoke("HideSendFailedLabel", 1.6f);
            SpeechTagUtil.isFailed = false;
        }
        // sendTag is cleared whatever the result, so a late callback does not run this path again.
        SpeechTagUtil.sendTag = false;
    }

    //字数已满时发送结果执行
    private void FullSendExcute()
    {
        if (SpeechTagUtil.isSuccess)
        {
            InitFeedBackString();
            InitPartOfString();
            fullCountUILabel.text = string.Empty;
            SpeechControlUI.FullCountUI(false);
            SpeechControlUI.ClickBeginSpeechUI(true);
            // Unlike the normal send, this clears countFull and sets isTrueEnd again, which undoes
            // what WordLimit changed when the limit was reached.
            SpeechTagUtil.countFull = false;
            SpeechTagUtil.count = 0;
            SpeechTagUtil.tag1 = true;
            SpeechTagUtil.tag2 = true;
            SpeechTagUtil.isTrueEnd = true;
            SpeechTagUtil.isSuccess = false;
            successLabel.transform.localScale = new Vector3(1, 1, 1);
            Invoke("HideSuccessLabel", 1.6f);
        }
        if (SpeechTagUtil.isFailed)
        {
            failedLabel.transform.localScale = new Vector3(1, 1, 1);
            feedBackLabel.transform.localScale = new Vector3(0, 0, 0);
            fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
            Invoke("HideSendFailedLabel", 1.6f);
            SpeechTagUtil.isFailed = false;
        }
    }

    //接受回调识别结果
    private void GetResult(string result)
    {
        // Each result is added to both the whole message and the current segment.
        // AndroidStartRecognizer clears only the segment.
        SpeechTagUtil.feedBackString = SpeechTagUtil.feedBackString + result;
        SpeechTagUtil.partOfString = SpeechTagUtil.partOfString + result;
        if (SpeechTagUtil.feedBackString.Length <= 100)
        {
            feedBackText.text = SpeechTagUtil.feedBackString;
        }
        else
        {
            // Only the first 100 characters are shown. For example, 95 stored plus 10 new gives
            // 105, and 100 are displayed.
            feedBackText.text = SpeechTagUtil.feedBackString.Substring(0, 100);
        }
        // isShowSuccess is set by ReturnEnd and cleared when recognition starts, so only results
        // that arrive after the end callback schedule the success panel.
        if (SpeechTagUtil.isShowSuccess == true)
        {
            // At or past the limit, no success panel is scheduled. The full-count panel from
            // WordLimit takes over.
            if (SpeechTagUtil.feedBackString.Length < 100)
            {
                Invoke("MatchResult", 0.16f);
            }
        }
    }

    //匹配结果
    private void MatchResult()
    {
        // The check runs 0.16 s later, so a limit reached in the meantime still cancels the
        // success panel.
        if (SpeechTagUtil.isTrueEnd == true)
        {
            SpeechControlUI.SuccessRecognizerUI(true);
        }
    }

    //接受语音识别结束回调
    private void ReturnEnd(string str)
    {
        SpeechControlUI.ListeningUI(false);
        // Results delivered before this flag was set do not trigger MatchResult.
        SpeechTagUtil.isShowSuccess = true;
    }

    //接受失败回调
    private void GetError(string str)
    {
        SpeechControlUI.ListeningUI(false);
        // A network check is requested, and the failure panel follows 0.16 s later.
        SpeechCallAndroid.AndroidJudgeNetState();
        Invoke("MatchError", 0.16f);
        fullCountLabel.transform.localScale = new Vector3(0,0,0);
        allFullCountLabel.transform.localScale = new Vector3(0,0,0);
    }

    //匹配失败回调结果
    private void MatchError()
    {
        SpeechControlUI.FailedRecognizerUI(true);
    }

    //初始化识别文本
    public static void InitFeedBackString()
    {
        SpeechTagUtil.feedBackString = string.Empty;
        // feedBackText is static and is assigned in InitGameObject. Calling this before any Start
        // has run would throw.
        feedBackText.text = string.Empty;
    }

    //初始化语音识别部分文本
    public static void InitPartOfString()
    {
        SpeechTagUtil.partOfString = string.Empty;
    }

    //初始化按钮图片
    private void InitButtonSprite()
    {
       // Every button goes back to its normal sprite, whatever the clicked button's handler
       // changed.
       beginSpeechButtonSprite.spriteName = "NormalBeginSpeech";
       clickContinueSpeechTwoSprite.spriteName = "NormalContinueSpeech";
       clickSendSprite.spriteName = "NormalSend";
       clickContinueSpeechSprite.spriteName = "NormalContinueSpeech";
       clickSayAgainSprite.spriteName = "NormalSayAgain";
       clickEmptySprite.spriteName = "NormalEmpty";
       // This button uses a different sprite from the Normal-prefixed set.
       returnStartSprite.spriteName = "file_choose_back_exit";
	   fullSendSprite.spriteName = "NormalSend";

    }

    //隐藏发送失败文本
    private void HideSendFailedLabel()
    {
        failedLabel.transform.localScale = new Vector3(0, 0, 0);
        feedBackLabel.transform.localScale = new Vector3(1, 1, 1);
    }

    //隐藏发送成功文本
    private void HideSuccessLabel()
    {
        // Scheduled 1.6 s after a successful send.
        successLabel.transform.localScale = new Vector3(0, 0, 0);
    }

    //光标点击
    public void Click()
    {
        cursorBgSprite.fillAmount = 0;
        // The handler is chosen by the GameObject's name, so the button names in the scene must
        // match what SpeechFunctionDistribution expects.
        SpeechFunctionDistribution speechFunctionDistribution = new SpeechFunctionDistribution(this.gameObject.name);
        speechFunctionDistribution.GetFunction().Click();
        isCursorIn = false;
        // Sprites are reset after the handler runs, so any sprite the handler sets is overwritten.
        InitButtonSprite();
    }

    //光标进入
    public void Enter()
    {
        SpeechFunctionDistribution speechFunctionDistribution = new SpeechFunctionDistribution(this.gameObject.name);
        speechFunctionDistribution.GetFunction().Enter();
        // Setting this starts the ring fill in ControlCursor.
        isCursorIn = true;
    }

    //光标退出
    public void Exit()
    {
        SpeechFunctionDistribution speechFunctionDistribution = new SpeechFunctionDistribution(this.gameObject.name);
        speechFunctionDistribution.GetFunction().Exit();
        isCursorIn = false;
        // Leaving early cancels the dwell, and the next Enter starts again from empty.
        cursorBgSprite.fillAmount = 0;
    }
}
