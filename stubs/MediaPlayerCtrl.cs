// Stand-in for the video player add-on (a device, no decoding): Load takes a path and plays it
// (state ERROR when the file is missing); the position advances with frame time up to the
// duration, and each update while playing brings a new frame. The frame size and duration it
// reports are the device's own settings below, not read from the file.
using System.IO;
using UnityEngine;

public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

public enum MEDIA_SCALE { SCALE_X_TO_Y, SCALE_X_TO_Z, SCALE_Y_TO_X, SCALE_Y_TO_Z, SCALE_Z_TO_X, SCALE_Z_TO_Y }

public class MediaPlayerCtrl : MonoBehaviour
{
    /// <summary>What the device reports for any video it plays.</summary>
    public static int videoWidth = 1920, videoHeight = 1080, durationMs = 600000;

    public bool m_bFullScreen = false;
    public MEDIA_SCALE m_ScaleValue;
    public Texture2D m_VideoTexture;
    public Texture2D m_VideoTextureDummy;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    private int position;
    private bool newFrame;

    protected virtual void Start()
    {
        m_VideoTextureDummy = new Texture2D(2, 2);
    }

    void Update()
    {
        newFrame = false;
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        position += (int)(Time.deltaTime * 1000);
        if (position >= durationMs)
        {
            position = durationMs;
            state = MEDIAPLAYER_STATE.END;
        }
        newFrame = true;
        Call_UpdateVideoTexture();
    }

    public virtual void Load(string strFileName)
    {
        position = 0;
        if (strFileName == null || !File.Exists(strFileName))
        {
            state = MEDIAPLAYER_STATE.ERROR;
            Debug.Log("video not found: " + strFileName);
            return;
        }
        m_VideoTexture = new Texture2D(videoWidth, videoHeight);
        state = MEDIAPLAYER_STATE.READY;
        Play();
    }

    public void Play()
    {
        if (state == MEDIAPLAYER_STATE.READY || state == MEDIAPLAYER_STATE.PAUSED || state == MEDIAPLAYER_STATE.PLAYING)
            state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING) state = MEDIAPLAYER_STATE.PAUSED;
    }

    public void SeekTo(int iSeek)
    {
        if (m_VideoTexture == null) return;
        position = System.Math.Max(0, System.Math.Min(iSeek, durationMs));
    }

    public int GetSeekPosition() { return position; }

    public int GetDuration() { return m_VideoTexture == null ? 0 : durationMs; }

    public void UnLoad() { Call_UnLoad(); }

    protected void Call_UnLoad()
    {
        state = MEDIAPLAYER_STATE.NOT_READY;
        position = 0;
    }

    protected void Call_Destroy()
    {
        m_VideoTexture = null;
    }

    protected virtual void Call_UpdateVideoTexture() { }

    protected virtual bool Call_IsUpdateFrame() { return newFrame; }

    protected int Call_GetVideoWidth() { return m_VideoTexture == null ? 0 : videoWidth; }

    protected int Call_GetVideoHeight() { return m_VideoTexture == null ? 0 : videoHeight; }

    protected MEDIAPLAYER_STATE Call_GetStatus() { return state; }

    protected AndroidJavaObject GetJavaObject() { return new AndroidJavaObject(GetType(), this); }

    public virtual void Resize() { }
}
