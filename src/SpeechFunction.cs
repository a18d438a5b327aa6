using UnityEngine;
using System.Collections;

/// <summary>
/// Hover-enter, click and hover-exit hooks for one feedback-screen button.
/// </summary>
public abstract class SpeechFunction : MonoBehaviour {
	
	public abstract void Enter();
	
	public abstract void Click();
	
	public abstract void Exit();

	// Runs the step after the seconds, as a coroutine on the button's Speech, so the frames go on
	// meanwhile: the Android side's NetState answer comes in and a prompt is seen.
	protected void After(GameObject button, float seconds, System.Action step) {
		button.GetComponent<Speech>().StartCoroutine(Wait(seconds, step));
	}

	private IEnumerator Wait(float seconds, System.Action step) {
		yield return new WaitForSeconds(seconds);
		step();
	}
}
