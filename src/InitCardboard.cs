/*
 * Shows or hides a set of parameter labels and the ControlTool object when the scene wakes,
 * depending on the inspector flag controlMode. It also copies that flag into a static field for
 * other code to read. All the work is done in Awake; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitCardboard : MonoBehaviour
{
		/**
	 * Boolean to control the headMounted mode is buildIn or controlTool
	 */
		public bool controlMode;
		/// <summary>
		/// Static copy of controlMode, written in Awake, readable without a reference to this
		/// component.
		/// </summary>
		public static bool cardBoardControlMode = false;

		private static GameObject mMode;
		private static GameObject mCameraDistance;
		private static GameObject mCameraHeight;
		private static GameObject mCameraScreen;
		private static GameObject mScreenDistance;
		private static GameObject mScreenVertical;
	
		private GameObject modeControl;

	  void Start() {
	
		}
	
		void Update() {

		}
	
		void Awake() {
				Cardboard.SDK.EnableSettingsButton = false;
				cardBoardControlMode = controlMode;
				modeControl = GameObject.Find("ControlTool");
				mMode = GameObject.Find("ParameterLabel/Container/Mode");
				mCameraDistance = GameObject.Find("ParameterLabel/Container/CameraDistance");
				mCameraHeight = GameObject.Find("ParameterLabel/Container/CameraHeight");
				mCameraScreen = GameObject.Find("ParameterLabel/Container/CameraScreen");
				mScreenDistance = GameObject.Find("ParameterLabel/Container/ScreenDistance");
				mScreenVertical = GameObject.Find("ParameterLabel/Container/ScreenVertical");
				// Only the Mode lookup is checked. If it is missing, nothing is hidden or shown.
				// Otherwise everything is hidden first, then shown together only when controlMode
				// is true.
				if (mMode != null) {
						mMode.SetActive(false);
						mCameraDistance.SetActive(false);
						mCameraHeight.SetActive(false);
						mCameraScreen.SetActive(false);
						mScreenDistance.SetActive(false);
						mScreenVertical.SetActive(false);
						modeControl.SetActive(false);
						
						if (controlMode) {
								mMode.SetActive(true);
								mCameraDistance.SetActive(true);
								mCameraHeight.SetActive(true);
								mCameraScreen.SetActive(true);
								mScreenDistance.SetActive(true);
								mScreenVertical.SetActive(true);
								modeControl.SetActive(true);
						}
				}
		}
}
