using UnityEngine;

/// <summary>
/// Hover-enter, click and hover-exit hooks for one feedback-screen button.
/// </summary>
public abstract class SpeechFunction : MonoBehaviour {
	
	public abstract void Enter();
	
	public abstract void Click();
	
	public abstract void Exit();
}
