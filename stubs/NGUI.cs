// Small working replacement for the UI add-on's widgets and tweens (not the add-on itself): widgets
// hold their values; the two tweens move or scale their object over frames to the target and then
// call onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha = 1f;
    public int depth;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

/// <summary>Runs from the current value to the target over the duration, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration;
    public Vector3 from, to;
    private float elapsed;

    protected abstract Vector3 Value { get; set; }

    protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.from = tween.Value;
        tween.to = target;
        tween.elapsed = 0;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear in Time.deltaTime here; NGUI's UITweener also shapes it with its
        // animation curve.
        float f = duration <= 0 ? 1 : System.Math.Min(1f, elapsed / duration);
        Value = from + (to - from) * f;
        if (f >= 1)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class TweenPosition : UITweener
{
    protected override Vector3 Value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

public class TweenScale : UITweener
{
    protected override Vector3 Value { get { return transform.localScale; } set { transform.localScale = value; } }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}
