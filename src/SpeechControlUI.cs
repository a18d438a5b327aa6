/*
 * Shows and hides groups of the feedback screen's widgets, all static fields on Speech, by setting
 * each widget's localScale to one or to zero rather than deactivating it. Each method takes a
 * bool: true shows its group and false hides it. The groups are the start prompt, the listening
 * state, a successful recognition, a failed one and the full-length prompt. Hiding the listening
 * group also puts the shared SpeechTagUtil listening and volume values back to the values their
 * field initializers give, so the next listening pass starts from scratch.
 */
using UnityEngine;


public class SpeechControlUI : MonoBehaviour {
	
	//点击开始识别语音UI控制
	public static void ClickBeginSpeechUI(bool open) {
		if (open) {
			Speech.clickBeginSpeechLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.clickBeginSpeechButton.transform.localScale = new Vector3(1, 1, 1);
			// Showing the start prompt clears the listening flag and hides both background images,
			// so state left over from a listening pass does not stay on the start screen.
			SpeechTagUtil.listening = false;
			
			Speech.backGroundOne.transform.localScale = new Vector3(0, 0, 0);
			Speech.backGroundTwo.transform.localScale = new Vector3(0, 0, 0);
		}
		else {
			Speech.clickBeginSpeechLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.clickBeginSpeechButton.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	//正在识别中
	public static void ListeningUI(bool open) {
		if (open) {
			Speech.listeningLabel.transform.localScale = new Vector3(1, 1, 1);

			Speech.headset.transform.localScale = new Vector3(1, 1, 1);
		}
		else {
			SpeechTagUtil.listening = false;
			Speech.listeningLabel.transform.localScale = new Vector3(0, 0, 0);

			Speech.backGroundOne.transform.localScale = new Vector3(0, 0, 0);
			Speech.backGroundTwo.transform.localScale = new Vector3(0, 0, 0);
			
			// Alpha is zeroed as well as scale, so the backgrounds start out transparent the next
			// time they are scaled up.
			Speech.backGroundOneSprite.alpha = 0;
			Speech.backGroundTwoSprite.alpha = 0;
			
			Speech.headset.transform.localScale = new Vector3(0, 0, 0);
			
			// These match the SpeechTagUtil initializers: vec1 and vec2 at 0.18, both counters at
			// 0, tagOne1 and tagTwo1 true, and tagOne2, beginTwo and tagTwo2 false.
			SpeechTagUtil.vec1 = 0.18f;
			SpeechTagUtil.vec2 = 0.18f;
			SpeechTagUtil.volumeNoNull = 0;
			SpeechTagUtil.volumeTag = 0;
			SpeechTagUtil.tagOne1 = true;
			SpeechTagUtil.tagOne2 = false;
			SpeechTagUtil.beginTwo = false;
			SpeechTagUtil.tagTwo1 = true;
			SpeechTagUtil.tagTwo2 = false;
		}
	}

	//识别成功
	public static void SuccessRecognizerUI(bool open) {
		if (open) {
			Speech.clickContinueSpeechTwoButton.transform.localScale = new Vector3(1, 1, 1);
			Speech.clickSendButton.transform.localScale = new Vector3(1, 1, 1);
			Speech.clickSayAgainButton.transform.localScale = new Vector3(1, 1, 1);
			Speech.clickEmptyButton.transform.localScale = new Vector3(1, 1, 1);
			Speech.sendLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.continueTwoLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.sayAgainLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.emptyLabel.transform.localScale = new Vector3(1, 1, 1);
			// Clearing isNullCount re-enables ClickSendButton, which ignores Enter, Click and Exit
			// while ClickEmptyButton has the flag set.
			SpeechTagUtil.isNullCount = false;
		}
		else {
			Speech.clickContinueSpeechTwoButton.transform.localScale = new Vector3(0, 0, 0);
			Speech.clickSendButton.transform.localScale = new Vector3(0, 0, 0);
			Speech.clickSayAgainButton.transform.localScale = new Vector3(0, 0, 0);
			Speech.clickEmptyButton.transform.localScale = new Vector3(0, 0, 0);
			Speech.sendLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.continueTwoLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.sayAgainLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.emptyLabel.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	//识别失败
	public static void FailedRecognizerUI(bool open) {
		if (open) {
			// With netState true the retry label shows, otherwise the failed-recognition label;
			// the feedback text is hidden either way.
			if (SpeechTagUtil.netState) {
				Speech.retryLabel.transform.localScale = new Vector3(1, 1, 1);
			}
			else {
				Speech.failedRecognizerLabel.transform.localScale = new Vector3(1, 1, 1);
			}

			Speech.clickContinueSpeechButton.transform.localScale = new Vector3(1, 1, 1);
			Speech.continueLabel.transform.localScale = new Vector3(1, 1, 1);
			
			Speech.feedBackLabel.transform.localScale = new Vector3(0, 0, 0);
		}
		else {
			// Only one of the two labels was shown; each is zeroed unless its x scale is already
			// zero, which leaves both hidden.
			if (Speech.retryLabel.transform.localScale.x != 0) {
				Speech.retryLabel.transform.localScale = new Vector3(0, 0, 0);
			}
			
			if (Speech.failedRecognizerLabel.transform.localScale.x != 0) {
				Speech.failedRecognizerLabel.transform.localScale = new Vector3(0, 0, 0);
			}
			
			Speech.clickContinueSpeechButton.transform.localScale = new Vector3(0, 0, 0);
			Speech.continueLabel.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	//达到字数显示UI
	public static void FullCountUI(bool open) {
		if (open) {
			Speech.fullSendLabel.transform.localScale = new Vector3(1, 1, 1);
			Speech.fullSend.transform.localScale = new Vector3(1, 1, 1);
		}
		else {
			// Hiding also takes down the two count labels, which showing does not bring up; the
			// continue handlers in SpeechFunctions show those.
			Speech.fullSendLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.fullSend.transform.localScale = new Vector3(0, 0, 0);
			Speech.fullCountLabel.transform.localScale = new Vector3(0, 0, 0);
			Speech.allFullCountLabel.transform.localScale = new Vector3(0, 0, 0);
		}
	}
}
