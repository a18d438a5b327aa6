/*
 * Picks the SpeechFunction handler for a button from its GameObject name, so callers can route
 * Enter, Click and Exit events by name.
 */
using UnityEngine;

public class SpeechFunctionDistribution {

	private SpeechFunction speechFunction;

	public SpeechFunctionDistribution(string gameObjectName) {
		switch (gameObjectName) {
		case "ClickBeginSpeechButton" :
			speechFunction = new ClickBeginSpeechButton();
			break;
		case "ClickContinueSpeechTwoButton" :
			speechFunction = new ClickContinueSpeechTwoButton();
			break;
		case "ClickSendButton" :
			speechFunction = new ClickSendButton();
			break;
		case "ClickContinueSpeechButton" :
			speechFunction = new ClickContinueSpeechButton();
			break;
		case "ClickSayAgainButton" :
			speechFunction = new ClickSayAgainButton();
			break;
		case "ClickEmptyButton" :
			speechFunction = new ClickEmptyButton();
			break;
		case "ReturnStart":
			speechFunction = new ReturnStart();
			break;
		case "ClickFullSendButton":
			speechFunction = new ClickFullSendButton();
			break;
		// Any other name leaves speechFunction null, and GetFunction then returns null.
		default :
			break;
		}
	}

	public SpeechFunction GetFunction() {
		return speechFunction;
	}
}
