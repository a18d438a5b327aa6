using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{

		public static bool isFirstLoading = true;
		private AsyncOperation async = null;
		private UnityEngine.UI.Text progressText;
		private bool filePathIsNull;
	
		private void Start ()
		{
				progressText = GameObject.Find ("Canvas/Text").GetComponent<UnityEngine.UI.Text> ();
				// Kept across the scene change so Update can keep polling the load and then
				// destroy this object.
				DontDestroyOnLoad (this);
				FileFromExternal ();
				StartCoroutine ("LoadScene");
		}
	
		//load file from external
		private void FileFromExternal ()
		{
				filePathIsNull = IsFilePathNull ();
				if (filePathIsNull) {
						// The external path is read only on the first load; on later loads the
						// Global values already set are kept.
						if (Loading.isFirstLoading) {
								Global.loadName = "FileChoose";
						}
				} else {
						if (Loading.isFirstLoading) {
								Global.path = GetFilePath ();
								Global.loadName = "Cinema";
								Global.isFileFromExternal = true;
						}
				}
				// Cleared after the first call, so returning to this scene will not take the
				// passed-in file again.
				Loading.isFirstLoading = false;
		}
	
		private IEnumerator LoadScene ()
		{
				async = Application.LoadLevelAsync (Global.loadName);
				yield return async;
		}
		//gets the path value that external passes to this through the intent.
		public static bool IsFilePathNull ()
		{
				bool isNull = false;
				// Both null and empty count as no file, which sends the app to FileChoose.
				AndroidJavaClass jc = new AndroidJavaClass ("com.miritra.rgbvr.activities.StartActivity");
				string path = jc.CallStatic<string> ("getFilePath");
				if (path == null || string.Empty == path) {
						isNull = true;
				} else {
						isNull = false;
				}
		
				return isNull;
		}
	
		public static string GetFilePath ()
		{
				AndroidJavaClass jc = new AndroidJavaClass ("com.miritra.rgbvr.activities.StartActivity");
				string path = jc.CallStatic<string> ("getFilePath");
				return path;
		}
	
		public void SetFilePathNull ()
		{
				AndroidJavaClass jc = new AndroidJavaClass ("com.miritra.rgbvr.activities.StartActivity");
				string path = jc.CallStatic<string> ("setFilePath");
		}
	
	
		void Update ()
		{
				if (async != null && !async.isDone) {
						// Progress runs from 0 to 1, so 0.45 shows "Loading...45%".
						progressText.text = "Loading..." + (int)(async.progress * 100) + "%";
				}
		
				if (async != null && async.isDone) {
						// Removes the GameObject kept by DontDestroyOnLoad with this component.
						Destroy (gameObject);
				}
		}
}
