using UnityEngine;

public class PlayerKernelControl : MonoBehaviour
{
    public static bool isReady = true;
    public static bool isTriggerEnter = true;
    public static PlayerVoidControl playerVoidControl;
    public float cursorSpeed = HandlerVideoPlayEvent.cursorSpeed;
    private static PlayerKernelControl instance;

    public static PlayerKernelControl getInstance() { return instance; }

    public void ShowSlider(bool isShow) { }

    public void AddComponent(GameObject goo) { }

    public virtual void initComponent() { }
    public virtual void callBtn(GameObject goo) { }
    public virtual void pressing(GameObject goo) { }
    public virtual void cancelForgBtn(GameObject goo) { }
    public virtual void InitPlayerOpe() { }
    public virtual void OnCursorSelect(GameObject goo) { callBtn(goo); }
    public virtual void OnCursorEnter(GameObject goo) { pressing(goo); }
    public virtual void OnCursorExit(GameObject goo) { cancelForgBtn(goo); }
    public virtual void OnCursorClick(GameObject goo) { OnCursorSelect(goo); }
    public virtual void OnCursorHover(GameObject goo, bool isTriggerEnter) { }
}
