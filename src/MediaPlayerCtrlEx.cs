/*
 * Extends MediaPlayerCtrl to show one video on two target objects, one per eye, by giving each
 * renderer a different crop of the shared video texture. Load takes a stereo layout from the file
 * name suffix into the static playType and sets playTypeDirty; setPlayType and successCutHeight
 * set the same flag. On each texture update the texture is bound to both renderers, and while the
 * flag is set updateSplitScreen writes texture offset and scale, then, unless noChange is set,
 * calls Resize to fit the resize objects' scales to the video and screen aspect. Start saves the
 * targets' original scales, which Reset and Resize restore from.
 */
using System;
using UnityEngine;
public class MediaPlayerCtrlEx :MediaPlayerCtrl
{
	public GameObject m_LeftTargetMaterial;
	public GameObject m_RightTargetMaterial;
	/// <summary>
	/// Static, so the layout is shared by every instance; setPlayType or Load on one instance
	/// changes it for all, but only that instance's playTypeDirty is set.
	/// </summary>
	public static int playType;

	/// <summary>
	/// Layout codes compared against playType in updateSplitScreen and Resize; any value other than
	/// 0 to 3 is handled like PLAY_MODE_DEFAULT, which shows the whole frame to both eyes.
	/// </summary>
	public static int PLAY_MODE_LR = 0;
	public static int PLAY_MODE_RL = 1;
	public static int PLAY_MODE_TB = 2;
	public static int PLAY_MODE_BT = 3;
	public static int PLAY_MODE_DEFAULT = 4;

	/// <summary>
	/// Starts true so the first texture update applies the layout; it is cleared only at the end of
	/// updateSplitScreen.
	/// </summary>
	public bool playTypeDirty = true;

	/// <summary>
	/// Guards the one-time setVideoByDBData call on the first frame the base reports ready.
	/// </summary>
	private bool isRun = true;
    
	/// <summary>
	/// When true, updateSplitScreen skips Resize and leaves the resize objects' scales as they are.
	/// </summary>
	public static bool noChange = false ;

	public GameObject m_objResizeL;
    public GameObject m_objResizeR;

	/// <summary>
	/// Original local scales of the two targets, captured in Start; Resize starts from them each
	/// time, so repeated calls do not multiply scales on top of earlier results.
	/// </summary>
	private Vector3 saveL = new Vector3 (0.0f, 0.0f, 0.0f);
	private Vector3 saveR = new Vector3 (0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Set by successCutHeight; -1 by default, so the LR and RL layouts start in their negative
	/// branch. Only its sign is read.
	/// </summary>
	private float cutHeight = -1f;
	protected override void Start()
	{
		// Read before base.Start runs; this throws if either target is unassigned.
		saveL = m_LeftTargetMaterial.transform.localScale ;
		saveR = m_RightTargetMaterial.transform.localScale ;
		base.Start ();
	}
	void OnDestroy()
	{
		Call_UnLoad ();

		if(m_VideoTextureDummy != null)
		{
			Destroy(m_VideoTextureDummy);
			m_VideoTextureDummy = null;
		}
		
		if(m_VideoTexture != null)
		{
			Destroy(m_VideoTexture);
		}
		Call_Destroy();
	}

	public override void Load (string strFileName)
	{
		// When Global.existtxt is true, the file name is not inspected and playType keeps its
		// previous value. A play type taken from the name is applied on the next update.
		if (!Global.existtxt){
			Cutting (strFileName);
			playTypeDirty = true;
		}
		base.Load (strFileName);
	}

	public void Cutting (string fileName)
	{
		// Strips only the last extension: "clip_tb.mp4" becomes "clip_tb", which ends with "_tb"
		// and gives PLAY_MODE_TB; a name with no dot is tested whole.
		int   wPosFileType = fileName.LastIndexOf (".");

		if (wPosFileType >= 0) {
			fileName = fileName.Substring (0,wPosFileType);
		}

		// EndsWith here is case-sensitive, so "movie_LR" matches through "LR" but "movie_Lr"
		// matches nothing and falls to PLAY_MODE_DEFAULT. The first branch that matches wins.
		if (fileName.EndsWith("3dph")||fileName.EndsWith("3dh")||
		    fileName.EndsWith("_lr")||fileName.EndsWith("LR"))
		{
			playType = PLAY_MODE_LR;
		}
		else if(fileName.EndsWith("_rl")||fileName.EndsWith("RL"))
		{
			playType = PLAY_MODE_RL;
		}
		else if(fileName.EndsWith("3dpv")||fileName.EndsWith("3dv")||
		        fileName.EndsWith("_tb")||fileName.EndsWith("TB"))
		{
			playType = PLAY_MODE_TB;
		}
		else if(fileName.EndsWith("_bt")||fileName.EndsWith("BT"))
		{
			playType = PLAY_MODE_BT;
		}
		else {
			playType = PLAY_MODE_DEFAULT;
		}
	}
		
	// Need to be called once per Frame to update video texture
	protected override void Call_UpdateVideoTexture()
	{	
		// Binds the texture only when the base reports a new frame, and only if the material does
		// not already hold it, so the material is not reassigned every frame.
		if(Call_IsUpdateFrame() == true)
		{
			if(m_LeftTargetMaterial.GetComponent<Renderer>().material.mainTexture != m_VideoTexture)
			{
				m_LeftTargetMaterial.GetComponent<Renderer>().material.mainTexture = m_VideoTexture;
			}

			if(m_RightTargetMaterial.GetComponent<Renderer>().material.mainTexture != m_VideoTexture)
			{
				m_RightTargetMaterial.GetComponent<Renderer>().material.mainTexture = m_VideoTexture;
			}
		}

		// Runs whether or not a frame is ready, so a layout change is applied even while no new
		// frame arrives.
		if(playTypeDirty)
		{
			updateSplitScreen();
		}

		if (Call_IsUpdateFrame () == true) {
			
			// The first ready frame triggers this call; isRun is then cleared so later frames skip
			// it.
			if (isRun) {
				PlayerKernelControl.playerVoidControl.setVideoByDBData ();
				isRun = false;
			}
		}

		base.Call_UpdateVideoTexture ();
	}

	protected override bool Call_IsUpdateFrame()
	{
		return base.Call_IsUpdateFrame ();
	}

	public void setPlayType(int type)
	{
		// The value is not range-checked; layout and sizing are redone on the next texture update.
		playType = type;
		playTypeDirty = true;
	}


	public void updateSplitScreen()
	{
        Vector2 offset_left = new Vector2(0f, 0f);
        Vector2 tilling_left = new Vector2(0f, 0f);
        Vector2 offset_right = new Vector2(0f, 0f);
        Vector2 tilling_right = new Vector2(0f, 0f);
        
        // Offsets and scales are UV fractions of the texture: for LR the left eye takes u 0 to 0.5
        // and the right eye u 0.5 to 1; RL swaps them.
        if (playType == PLAY_MODE_LR)
        {
            // cutConversion returns 0, so the positive, negative and zero cutHeight branches all
            // yield the same values as the plain half split.
            if (cutHeight > 0)
            {
                offset_left = new Vector2(0f, 0f + cutConversion());
                tilling_left = new Vector2(0.5f, 1 - cutConversion());
                offset_right = new Vector2(0.5f, 0f);
                tilling_right = new Vector2(0.5f, 1 - cutConversion());
            }else if (cutHeight < 0)
            {
                offset_left = new Vector2(0f, 0f);
                tilling_left = new Vector2(0.5f, 1 - cutConversion());
                offset_right = new Vector2(0.5f, 0f + cutConversion());
                tilling_right = new Vector2(0.5f, 1 - cutConversion());
            }else
            {
                offset_left = new Vector2(0f, 0f);
                tilling_left = new Vector2(0.5f, 1f);
                offset_right = new Vector2(0.5f, 0f);
                tilling_right = new Vector2(0.5f, 1f);
            }
        }
		else if(playType == PLAY_MODE_RL)
        {
            if (cutHeight > 0)
            {
                offset_left = new Vector2(0.5f, 0f);
                tilling_left = new Vector2(0.5f, 1 - cutConversion());
                offset_right = new Vector2(0f, 0f + cutConversion());
                tilling_right = new Vector2(0.5f, 1 - cutConversion());
            }else if (cutHeight < 0)
            {
                offset_left = new Vector2(0.5f, 0f + cutConversion());
                tilling_left = new Vector2(0.5f, 1 - cutConversion());
                offset_right = new Vector2(0f, 0f);
                tilling_right = new Vector2(0.5f, 1 - cutConversion());
            }else
            {
                offset_left = new Vector2(0.5f, 0f);
                tilling_left = new Vector2(0.5f, 1f);
                offset_right = new Vector2(0f, 0f);
                tilling_right = new Vector2(0.5f, 1f);
            }
		}
		else if(playType == PLAY_MODE_TB)
		{
			// Offset v 0.5 with scale 0.5 gives the left eye the band from v 0.5 to 1 and the
			// right eye v 0 to 0.5; BT swaps them.
			offset_left = new Vector2(0f, 0.5f);
			tilling_left = new Vector2(1f, 0.5f);
			offset_right = new Vector2(0f, 0f);
			tilling_right = new Vector2(1f, 0.5f);
		}
		else if(playType == PLAY_MODE_BT)
		{
			offset_left = new Vector2(0f, 0f);
			tilling_left = new Vector2(1f, 0.5f);		
			offset_right = new Vector2(0f, 0.5f);
			tilling_right = new Vector2(1f, 0.5f);
		}
		else
		{
			offset_left = new Vector2(0f, 0f);
			tilling_left = new Vector2(1f, 1f);		
			offset_right = new Vector2(0f, 0f);
			tilling_right = new Vector2(1f, 1f);
		}

		// Each target is checked separately, so a missing one is skipped here, unlike Start and
		// the texture update, which read both.
		if(m_LeftTargetMaterial)
		{
			m_LeftTargetMaterial.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset_left);
			m_LeftTargetMaterial.GetComponent<Renderer>().material.SetTextureScale("_MainTex", tilling_left);

		}
		
		if(m_RightTargetMaterial)
		{
			m_RightTargetMaterial.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset_right);
			m_RightTargetMaterial.GetComponent<Renderer>().material.SetTextureScale("_MainTex", tilling_right);
		}

		// Cleared before Resize, so the layout is applied once per change even when Resize does
		// nothing.
		playTypeDirty = false;

		if (!noChange) {
			Resize ();		
		}
	}

	private float cutConversion(){

        return 0f;
	}

	public void Reset()
	{
		// Restores the scales saved in Start on the targets themselves, not on the resize objects.
		m_LeftTargetMaterial.transform.localScale = saveL;
		m_RightTargetMaterial.transform.localScale = saveR;
	}

	public override void Resize()
	{
        // Both resize objects must be set or nothing is resized; each call first puts back the
        // saved scales.
        if (m_objResizeL != null && m_objResizeR != null) {

            m_objResizeL.transform.localScale = saveL;
            m_objResizeR.transform.localScale = saveR;
            int targetWidth = Screen.width;
            int targetHeight = Screen.height;
            // Ratios here are height over width. For side-by-side layouts the video width is
            // halved, for over-under layouts the height: a 3840x1080 LR video gives 1080 / 1920 =
            // 0.5625, the same as a 1920x1080 screen.
            float ratioTarget = (float)targetHeight / targetWidth;
            int imageWidth = Call_GetVideoWidth ();
            int imageHeight = Call_GetVideoHeight ();
            Debug.Log ("Width" + imageWidth);
            Debug.Log ("Height" + imageHeight);
            float ratioImage = 1;
            if (playType == PLAY_MODE_LR || playType == PLAY_MODE_RL) {
                ratioImage = (float)imageHeight / (imageWidth / 2f);
            } else if (playType == PLAY_MODE_TB || playType == PLAY_MODE_BT) {
                ratioImage = ((float)imageHeight / 2) / imageWidth;
            } else {
                ratioImage = (float)imageHeight / imageWidth;
            }
            Debug.Log ("" + ratioImage);
            // In full screen, when both ratios sit on the same side of 1 and the picture is
            // relatively taller than the screen, both scales are multiplied by revRatio, e.g. a
            // 4:3 picture (0.75) on a 16:9 screen (0.5625) gives 0.75.
            float revRatio = ratioTarget / ratioImage;
            if (m_bFullScreen) {
                if (ratioImage < 1) {
                    if (ratioTarget < 1) {
                        if (ratioImage > ratioTarget) {
                            m_objResizeL.transform.localScale = m_objResizeL.transform.localScale * revRatio;
                            m_objResizeR.transform.localScale = m_objResizeR.transform.localScale * revRatio;
                        }
                    }
                    m_ScaleValue = MEDIA_SCALE.SCALE_X_TO_Y;
                } else {
                    if (ratioTarget > 1) {
                        if (ratioImage > ratioTarget) {
                            m_objResizeL.transform.localScale = m_objResizeL.transform.localScale * revRatio;
                            m_objResizeR.transform.localScale = m_objResizeR.transform.localScale * revRatio;
                        }
                    }
                    m_ScaleValue = MEDIA_SCALE.SCALE_Y_TO_X;
                }
            }

            // The scale mode used in the chain below is chosen here from ratioImage alone: below 1
            // picks SCALE_X_TO_Z, otherwise SCALE_Z_TO_X.
            if (ratioImage < 1) {
                m_ScaleValue = MEDIA_SCALE.SCALE_X_TO_Z;
            } else {
                m_ScaleValue = MEDIA_SCALE.SCALE_Z_TO_X;
            }

            if (m_ScaleValue == MEDIA_SCALE.SCALE_X_TO_Y) {
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.x, m_objResizeL.transform.localScale.x * ratioImage, m_objResizeL.transform.localScale.z);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.x, m_objResizeR.transform.localScale.x * ratioImage, m_objResizeR.transform.localScale.z);
            } else if (m_ScaleValue == MEDIA_SCALE.SCALE_X_TO_Z) {
                // Keeps the object within its current x and z: with scale (1,1,1) and ratioImage
                // 0.5625, z becomes 0.5625; with ratioImage 0.9 and scale (1,1,0.5), 0.9 is not
                // below 0.5, so x becomes 0.5 / 0.9 = 0.556.
                if (m_objResizeL.transform.localScale.x * ratioImage < m_objResizeL.transform.localScale.z) {
                    m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.x, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.x * ratioImage);
                    m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.x, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.x * ratioImage);
                } else {
                    m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.z / ratioImage, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.z);
                    m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.z / ratioImage, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.z);
                }
            
            } else if (m_ScaleValue == MEDIA_SCALE.SCALE_Y_TO_X) {
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.y / ratioImage, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.z);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.y / ratioImage, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.z);
            
            } else if (m_ScaleValue == MEDIA_SCALE.SCALE_Y_TO_Z) {
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.x, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.y / ratioImage);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.x, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.y / ratioImage);
            
            } else if (m_ScaleValue == MEDIA_SCALE.SCALE_Z_TO_X) {
                // z stays and x becomes z / ratioImage; ratioImage 2 with z 1 gives x 0.5.
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.z / ratioImage, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.z);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.z / ratioImage, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.z);
            
            } else if (m_ScaleValue == MEDIA_SCALE.SCALE_Z_TO_Y) {
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.x, m_objResizeL.transform.localScale.z * ratioImage, m_objResizeL.transform.localScale.z);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.x, m_objResizeR.transform.localScale.z * ratioImage, m_objResizeR.transform.localScale.z);
            
            } else {
                m_objResizeL.transform.localScale = new Vector3 (m_objResizeL.transform.localScale.x, m_objResizeL.transform.localScale.y, m_objResizeL.transform.localScale.z);
                m_objResizeR.transform.localScale = new Vector3 (m_objResizeR.transform.localScale.x, m_objResizeR.transform.localScale.y, m_objResizeR.transform.localScale.z);
            }
        }
    }

	private void ReleasePlayer()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		AndroidJavaObject ijkplayer = new AndroidJavaObject("tv.danmaku.ijk.media.player.IjkMediaPlayer");
		ijkplayer.CallStatic ("releasePlayer");
	}

	public MEDIAPLAYER_STATE getPlayerStatus()
	{
		return Call_GetStatus ();
	}
    
    public void successCutHeight(string cutHeight){
       
			// float.Parse throws on text that is not a number, leaving cutHeight and the flag
			// unchanged.
			this.cutHeight = float.Parse(cutHeight);
			playTypeDirty = true;

    	Debug.Log("===>>>>" + this.cutHeight);
      
    }



    public string getMediaInfo(){
        return Call_GetMediaInfo();
    }

    protected string Call_GetMediaInfo()
    {
        return GetJavaObject().Call<string>("getMediaInfo");
    }
}
