// The feedback screen's part of the FileChoose scene: every object Speech looks up, on the FeedBack
// layer (hidden by the list view's camera mask), a Speech script on each button with the gaze wired
// to its Enter/Exit, and on the root, the Speech that receives the Android side's messages.
using UnityEngine;

static partial class Scenes
{
    static partial void BuildFeedBack()
    {
        const string root = "UIRootFeedBack/";
        foreach (string label in new[] { "TitleLabel", "QQLabel", "BusinessLabel", "BusinessENLabel", "ControlFeedBack/Label",
            "ControlFeedBack/FailedLabel", "ControlFeedBack/PromptContinueLabel", "ControlFeedBack/SuccessLabel",
            "ControlFeedBack/NetLabel", "ClickBeginSpeechLabel", "ListeningLabel", "ContinueTwoLabel", "SendLabel",
            "SayAgainLabel", "EmptyLabel", "RetryLabel", "FailedRecognizerLabel", "ContinueLabel", "ContinueNetLabel",
            "FullCountLabel", "AllFullCountLabel", "FullSendLabel" })
            Build.Label(root + label);
        Build.Sprite(root + "Headset", "Headset");
        Build.Sprite(root + "BackGroundOne", "SpeechBackGround");
        Build.Sprite(root + "BackGroundTwo", "SpeechBackGround");
        string[,] buttons = {
            { "ClickBeginSpeechButton", "NormalBeginSpeech" }, { "ClickContinueSpeechTwoButton", "NormalContinueSpeech" },
            { "ClickSendButton", "NormalSend" }, { "ClickContinueSpeechButton", "NormalContinueSpeech" },
            { "ClickSayAgainButton", "NormalSayAgain" }, { "ClickEmptyButton", "NormalEmpty" },
            { "ReturnStart", "file_choose_back_exit" }, { "ClickFullSendButton", "NormalSend" } };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            string path = root + buttons[i, 0];
            Build.Sprite(path, buttons[i, 1]);
            Speech speech = Build.Add<Speech>(path);
            Build.Gaze(path, speech.Enter, speech.Exit);
        }
        Build.Add<Speech>(com.miritra.rgbvr.UnityCallAndroid.speechReceiver);
        int layer = LayerMask.NameToLayer("FeedBack");
        foreach (GameObject go in Engine.Objects)
            if ((Engine.PathOf(go) + "/").StartsWith(root)) go.layer = layer;
    }
}
