/*
 * Drives a gaze button: while the pointer rests on it, a ring fills a little each physics step,
 * and a full ring fires the button's action. It also keeps the main camera's yaw out of the 60 to
 * 190 degree range.
 */
using UnityEngine;

public class GuidButtonClick : MonoBehaviour {


    //小圆环指示器
    private UISprite mCursorPicSprite;

    private GameObject camera;
    void Awake()
    { 
        //小圆环指示器
        mCursorPicSprite = GameObject.Find("UIRootCursor/CursorBg").GetComponent<UISprite>();
        mCursorPicSprite.fillAmount = 0f;
        //获取camera
        camera = GameObject.Find("Main Camera");
    }

    //限制视角并处理指针倒计时
    void FixedUpdate()
    {
        //检测视角是否超出可视区域
        if (camera.transform.eulerAngles.y > 60)
        {
            // A yaw between 60 and 190 degrees, e.g. 100, is snapped back to 60; yaws from 0 to 60
            // and from 190 to 360 are left alone.
            if (camera.transform.eulerAngles.y < 190)
            {
                //重置camera.transform.eulerAngles
                camera.transform.eulerAngles = new Vector3(camera.transform.eulerAngles.x, 60, camera.transform.eulerAngles.z);
            }
        }

        //是否进入
        if (isEnterCountDown)
        {
            //动画进度条
            mCursorPicSprite.fillAmount += HandlerVideoPlayEvent.cursorSpeed;
            //进度完成
            if (mCursorPicSprite.fillAmount >= 1f)
            {
                //重置小圆环指示器
                mCursorPicSprite.fillAmount = 0f;
                //退出倒计时
                isEnterCountDown = false;
                //处理按钮事件（跳转页面）
                HanderButtonSelect();
            }
        }
    }

    /// <summary>
    /// 是否开启倒计时
    /// </summary>
    bool isEnterCountDown;

    /// <summary>
    /// 鼠标进入
    /// </summary>
    public void GuidButtonEnterCallBack()
    {
        isEnterCountDown = true;                             
    }
 
    /// <summary>
    /// 鼠标移出
    /// </summary>
    public void GuidButtonExitCallBack()
    {
        // Leaving resets the ring, so the fill starts from zero on the next entry.
        isEnterCountDown = false;
        mCursorPicSprite.fillAmount = 0f;
    }
 
    //UIRoot
    public static GameObject rootObject;

    /// <summary>
    /// 根据当前guidButton按钮功能 处理点击事件
    /// </summary>
    private void HanderButtonSelect()
    {
        //判断按钮名称
        if (this.gameObject.name.Equals("ControlIKnowButton"))
        {
            // "ControlIKnowButton" closes the guide view; any other button sets rootObject's panel
            // depth to 0, so rootObject must be assigned beforehand.
            HandlerVideoPlayEvent.hideOrShowGuidView(false);
            HandlerVideoPlayEvent.isFirstLoginCinema = false;

        }
        else
        { 
            //通过deepth来控制顺序
            rootObject.GetComponent<UIPanel>().depth = 0;
        }
    }
}
