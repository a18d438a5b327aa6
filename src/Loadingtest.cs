/*
 * Loads the scene named by Global.loadName in the background and shows a percentage that rises at
 * most one point per frame. The new scene is held back until the display reaches 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loadingtest : MonoBehaviour
{
		private AsyncOperation op;
		// 初始进度
		private int displayProgress = 0;

		// 进度的上限
		private int toProgress = 0;

	
		// Use this for initialization
		void Start ()
		{
				
				GameObject.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "Loading" + 0 + "%...";
				StartCoroutine (startLoading ());
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
	
		IEnumerator startLoading ()
		{
		
				op = Application.LoadLevelAsync (Global.loadName);
		
				// With activation held off, Unity's progress stops at 0.9, so the loop exits there
				// and the count is driven to 100 by hand.
				op.allowSceneActivation = false;
		
				while (op.progress < 0.9f) {
			
						toProgress = (int)(op.progress * 100);
			
						while (displayProgress < toProgress) {
								++displayProgress;
								SetLoadingPercentage (displayProgress);
								yield return 0;
						}
						yield return 0;
				}
		
				toProgress = 100;
		
				while (displayProgress < toProgress) {
						++displayProgress;
						SetLoadingPercentage (displayProgress);
						yield return 0;
				}
				op.allowSceneActivation = true;
		}
	
		void SetLoadingPercentage (int a)
		{
				GameObject.Find ("Canvas/Text").GetComponent<UnityEngine.UI.Text> ().text = "Loading " + a + "%...";
		}
}
