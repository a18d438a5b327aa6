/*
 * Defines one handler per feedback-screen button; each swaps its button sprite on Enter and Exit
 * and does its work on Click. On Click, the speech buttons log an analytics event and ask Android
 * for the network state. They then use After to run their step a fraction of a second later, once
 * SpeechTagUtil.netState holds the answer. With a network the step shows the listening UI and
 * starts the recognizer; without one it shows a prompt and hides it later through another After.
 * The handlers share state only through the static SpeechTagUtil fields and the Speech widgets.
 */
using UnityEngine;

public class ClickBeginSpeechButton : SpeechFunction {
	
	public override void Enter() {
		Speech.beginSpeechButtonSprite.spriteName = "SelectBeginSpeech";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickBeginSpeechButton_ID");
		Speech.beginSpeechButtonSprite.spriteName = "PressBeginSpeech";
		SpeechCallAndroid.AndroidJudgeNetState();
		// The frames go on through the wait, so the NetState answer is in when netState is read.
		After(Speech.clickBeginSpeechButton, 0.16f, BeginClickSpeechExcute);
	}

	public override void Exit() {
		Speech.beginSpeechButtonSprite.spriteName = "NormalBeginSpeech";
	}


	/// <summary>
	/// Runs 0.16 s after Click; on a network it swaps the start prompt for the listening UI before
	/// starting the recognizer.
	/// </summary>
	public void BeginClickSpeechExcute() {
		if (SpeechTagUtil.netState) {
			SpeechControlUI.ClickBeginSpeechUI(false);
			SpeechControlUI.ListeningUI(true);
			SpeechCallAndroid.AndroidStartRecognizer();
		}
		else {
			Speech.netLabel.transform.localScale = new Vector3(1, 1, 1);
			
			// The no-network label stays up 1.6 s, then hides.
			After(Speech.clickBeginSpeechButton, 1.6f, HideNetState);
		}
	}

	/// <summary>
	/// Runs 1.6 s after the no-network label appears.
	/// </summary>
	public void HideNetState() {
		Speech.netLabel.transform.localScale = new Vector3(0, 0, 0);
	}
}


public class ClickContinueSpeechTwoButton : SpeechFunction {
	
	public override void Enter() {
		Speech.clickContinueSpeechTwoSprite.spriteName = "SelectContinueSpeech";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickContinueSpeechTwoButton_ID");
		Speech.clickContinueSpeechTwoSprite.spriteName = "PressContinueSpeech";
		SpeechCallAndroid.AndroidJudgeNetState();
		After(Speech.clickContinueSpeechTwoButton, 0.16f, ContinueSpeechTwoButtonExcute);
	}

	public override void Exit() {
		Speech.clickContinueSpeechTwoSprite.spriteName = "NormalContinueSpeech";
	}


	public void ContinueSpeechTwoButtonExcute() {
		if (SpeechTagUtil.netState) {
			Speech.feedBackLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.fullCountLabel.transform.localScale = new Vector3(1, 1, 1);
			// The full-count label shows only when some text has already been recognized.
			if (Speech.feedBackText.text.Length > 0) {
				Speech.allFullCountLabel.transform.localScale = new Vector3(1, 1, 1);
			}
			
			// The success buttons go away and the listening UI comes up before the recognizer
			// starts.
			SpeechControlUI.SuccessRecognizerUI(false);
			SpeechControlUI.ListeningUI(true);
			SpeechCallAndroid.AndroidStartRecognizer();
		}
		else {
			Speech.promptContinueLabel.transform.localScale = new Vector3(1, 1, 1);
			
			Speech.feedBackLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
			
			// The prompt stays up 1.6 s with the feedback text hidden, then the text comes back.
			After(Speech.clickContinueSpeechTwoButton, 1.6f, HidePrompt);
		}
	}

	/// <summary>
	/// Restores what ContinueSpeechTwoButtonExcute hid; the full-count label comes back only if
	/// count is non-zero.
	/// </summary>
	public void HidePrompt() {
		Speech.promptContinueLabel.transform.localScale = new Vector3(0, 0, 0);
		Speech.feedBackLabel.transform.localScale = new Vector3(1, 1, 1);
		Speech.fullCountLabel.transform.localScale = new Vector3(1, 1, 1);
		if (SpeechTagUtil.count != 0) {
			Speech.allFullCountLabel.transform.localScale = new Vector3(1, 1, 1);
		}
	}
}


public class ClickSendButton : SpeechFunction {
	
	public override void Enter() {
		// While isNullCount is set, after ClickEmptyButton has cleared the text, this button
		// ignores hover and clicks until SuccessRecognizerUI(true) clears the flag.
		if (!SpeechTagUtil.isNullCount) {
			Speech.clickSendSprite.spriteName = "SelectSend";
		}
		else {
			return;
		}
	}
	
	public override void Click() {
		if (!SpeechTagUtil.isNullCount) {
			Umeng.Analytics.Event("FeedBack_ClickSendButton_ID");
			Speech.clickSendSprite.spriteName = "PressSend";

			// sendTag marks a send from this button, as fullSendTag does for ClickFullSendButton.
			SpeechTagUtil.sendTag = true;
			SpeechCallAndroid.AndroidSendFeedBack(SpeechTagUtil.feedBackString);
		}
	}
	
	public override void Exit() {
		if (!SpeechTagUtil.isNullCount) {
			Speech.clickSendSprite.spriteName = "NormalSend";
		}
	}
}


public class ClickContinueSpeechButton : SpeechFunction {
	
	public override void Enter() {
		Speech.clickContinueSpeechSprite.spriteName = "SelectContinueSpeech";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickContinueSpeechButton_ID");
		Speech.clickContinueSpeechSprite.spriteName = "PressContinueSpeech";
		SpeechCallAndroid.AndroidJudgeNetState();
		// This button waits 0.36 s for the network answer instead of 0.16 s.
		After(Speech.clickContinueSpeechButton, 0.36f, ContinueSpeechExcute);
	}

	public override void Exit() {
		Speech.clickContinueSpeechSprite.spriteName = "NormalContinueSpeech";
	}


	public void ContinueSpeechExcute() {
		if (SpeechTagUtil.netState) {

			// The failure widgets are hidden and the feedback text and count come back before
			// listening resumes.
			SpeechControlUI.FailedRecognizerUI(false);
			Speech.feedBackLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.fullCountLabel.transform.localScale = new Vector3(1, 1, 1);
			if (Speech.feedBackText.text.Length > 0) {
				Speech.allFullCountLabel.transform.localScale = new Vector3(1, 1, 1);
			}
			SpeechControlUI.ListeningUI(true);
			SpeechCallAndroid.AndroidStartRecognizer();
		}
		else {
			// Without a network this label shows for only 0.16 s.
			Speech.continueNetLabel.transform.localScale = new Vector3(1, 1, 1);
			After(Speech.clickContinueSpeechButton, 0.16f, HideContinueNetLabel);
		}
	}


	public void HideContinueNetLabel() {
		Speech.continueNetLabel.transform.localScale = new Vector3(0, 0, 0);
	}
}


public class ClickSayAgainButton : SpeechFunction {
	
	public override void Enter() {
		Speech.clickSayAgainSprite.spriteName = "SelectSayAgain";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickSayAgainButton_ID");
		Speech.clickSayAgainSprite.spriteName = "PressSayAgain";
		SpeechCallAndroid.AndroidJudgeNetState();
		After(Speech.clickSayAgainButton, 0.16f, SayAgainExcute);
	}

	public override void Exit() {
		Speech.clickSayAgainSprite.spriteName = "NormalSayAgain";
	}

	public void SayAgainExcute() {
		if (SpeechTagUtil.netState) {
			// Removes the last recognized part, which ends the text; if it is absent, the text is
			// unchanged. Example: "ab cd ab" less "ab" gives "ab cd ".
			if (SpeechTagUtil.feedBackString.Contains(SpeechTagUtil.partOfString)) {
				int index = SpeechTagUtil.feedBackString.LastIndexOf(SpeechTagUtil.partOfString);
				SpeechTagUtil.feedBackString = SpeechTagUtil.feedBackString 
					.Remove(index, SpeechTagUtil.partOfString.Length);
			}
			// count follows the length of the remaining text; for example, "ab cd " gives count 6
			// and the label "6/".
			SpeechTagUtil.count = SpeechTagUtil.feedBackString.Length;
			Speech.feedBackText.text = SpeechTagUtil.feedBackString;
			// With no text left the count labels hide and tag1 and tag2 go back to true, as
			// ClickEmptyButton and ReturnStart also do.
			if (SpeechTagUtil.count == 0) {
				Speech.fullCountUILabel.text = string.Empty;
				Speech.fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
				Speech.allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
				SpeechTagUtil.tag1 = true;
				SpeechTagUtil.tag2 = true;
			}
			else {
				Speech.fullCountUILabel.text = SpeechTagUtil.count + "/";
				Speech.allFullCountLabel.transform.localScale = new Vector3(1, 1, 1);
			}
			
			SpeechControlUI.SuccessRecognizerUI(false);
			SpeechControlUI.ListeningUI(true);
			SpeechCallAndroid.AndroidStartRecognizer();
		}
		else {
			// Same prompt as ClickContinueSpeechTwoButton, but HidePrompt follows after 0.16 s
			// instead of 1.6 s.
			Speech.promptContinueLabel.transform.localScale = new Vector3(1, 1, 1);
			
			Speech.feedBackLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
			
			After(Speech.clickSayAgainButton, 0.16f, HidePrompt);
			
		}
	}

	public void HidePrompt() {
		Speech.promptContinueLabel.transform.localScale = new Vector3(0, 0, 0);
		Speech.feedBackLabel.transform.localScale = new Vector3(1, 1, 1);
		Speech.fullCountLabel.transform.localScale = new Vector3(1, 1, 1);
		if (SpeechTagUtil.count != 0) {
			Speech.allFullCountLabel.transform.localScale = new Vector3(1, 1, 1);
		}
	}
}


public class ClickEmptyButton : SpeechFunction {
	
	public override void Enter() {
		Speech.clickEmptySprite.spriteName = "SelectEmpty";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickEmptyButton_ID");
		Speech.clickEmptySprite.spriteName = "PressEmpty";
		// Resets the stored strings through Speech, blanks the shown text and count, and sets
		// isNullCount, so ClickSendButton stays idle until the next successful recognition.
		Speech.InitFeedBackString();
		Speech.InitPartOfString();
		Speech.feedBackText.text = string.Empty;
		Speech.fullCountUILabel.text = string.Empty;
		Speech.fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
		Speech.allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
		SpeechTagUtil.count = 0;
		SpeechTagUtil.tag1 = true;
		SpeechTagUtil.tag2 = true;
		SpeechTagUtil.isNullCount = true;
		// The pressed sprite is replaced by the normal one within the same call.
		Speech.clickEmptySprite.spriteName = "NormalEmpty";
	}

	public override void Exit() {
		Speech.clickEmptySprite.spriteName = "NormalEmpty";
	}
}


public class ReturnStart : SpeechFunction {
	
	public override void Enter() {
		Speech.returnStartSprite.spriteName = "file_choose_back_enter";
		Speech.returnStart.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ReturnStart_ID");
		Speech.returnStartSprite.spriteName = "file_choose_left_press";

		// The recognizer is stopped only when isFirstClick is false; this method sets isFirstClick
		// back to true at its end.
		if (!SpeechTagUtil.isFirstClick) {
			SpeechCallAndroid.AndroidStopRecognizer();
		}

		// Returns the screen to the start prompt, with the text cleared, the result and listening
		// groups hidden and the tags at their starting values.
		Speech.InitFeedBackString();
		Speech.InitPartOfString();
		SpeechControlUI.SuccessRecognizerUI(false);
		SpeechControlUI.FailedRecognizerUI(false);
		SpeechControlUI.ClickBeginSpeechUI(true);
		SpeechControlUI.FullCountUI(false);
		SpeechControlUI.ListeningUI(false);
		SpeechTagUtil.tag1 = true;
		SpeechTagUtil.tag2 = true;
		SpeechTagUtil.isTrueEnd = true;
		SpeechTagUtil.sendTag = false;
		SpeechTagUtil.fullSendTag = false;
		SpeechTagUtil.count = 0;
		SpeechTagUtil.countFull = false;
		SpeechTagUtil.isFirstClick = true;
		// The file list's camera layers again, without the feedback layer.
		Speech.camera.GetComponent<Camera>().cullingMask = 1591;
	}
	
	public override void Exit() {
		Speech.returnStartSprite.spriteName = "file_choose_back_exit";
		Speech.returnStart.transform.localScale = new Vector3(1, 1, 1);
	}
}


public class ClickFullSendButton : SpeechFunction {
	
	public override void Enter() {
		Speech.fullSendSprite.spriteName = "SelectSend";
	}
	
	public override void Click() {
		Umeng.Analytics.Event("FeedBack_ClickFullSendButton_ID");
		Speech.fullSendSprite.spriteName = "PressSend";
		
		// fullSendTag marks a send from the full-length prompt; unlike ClickSendButton, this
		// button does not check isNullCount.
		SpeechTagUtil.fullSendTag = true;
		SpeechCallAndroid.AndroidSendFeedBack(SpeechTagUtil.feedBackString);
	}
	
	public override void Exit() {
		Speech.fullSendSprite.spriteName = "NormalSend";
	}
}
