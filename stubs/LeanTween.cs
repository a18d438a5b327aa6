// Small working replacement for the LeanTween add-on: rotateAround turns the object about an axis
// each frame; setRepeat(-1) repeats without end.
using UnityEngine;

public class LeanTween
{
    public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time)
    {
        LTDescr d = go.AddComponent<LTDescr>();
        d.axis = axis;
        d.add = add;
        d.time = time;
        return d;
    }
}

public class LTDescr : MonoBehaviour
{
    public Vector3 axis;
    public float add, time;
    private int repeat = 1;
    private float elapsed;

    public LTDescr setRepeat(int count)
    {
        repeat = count;
        return this;
    }

    void Update()
    {
        float step = System.Math.Min(Time.deltaTime, time - elapsed);
        transform.Rotate(axis * (add * step / time));
        elapsed += step;
        if (elapsed < time) return;
        elapsed = 0;
        if (repeat > 0 && --repeat == 0) Destroy(this);
    }
}
