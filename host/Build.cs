// The host's scene-building helpers: what the editor would have placed and wired.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Builds scene objects by slash-separated path, keeping each made object in a table so that later
/// calls with the same path or a child path reuse it. Begin empties the table before each scene,
/// and the other helpers go through Obj before adding components, sprites, labels, gaze triggers or
/// the camera rig.
/// </summary>
static class Build
{
    /// <summary>
    /// Path to object; an entry whose object has been destroyed compares equal to null and is made
    /// again.
    /// </summary>
    private static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    /// <summary>Starts a new scene's object table.</summary>
    public static void Begin() { made.Clear(); }

    /// <summary>The object at this path, made with its missing parents.</summary>
    public static GameObject Obj(string path)
    {
        GameObject go;
        if (made.TryGetValue(path, out go) && go != null) return go;
        // For "A/B/C", cut is 3: the object is named "C" and parented under Obj("A/B"), which is
        // made first if missing; a path with no slash, or only a leading one, gets no parent.
        int cut = path.LastIndexOf('/');
        go = new GameObject(path.Substring(cut + 1));
        if (cut > 0) go.transform.parent = Obj(path.Substring(0, cut)).transform;
        made[path] = go;
        return go;
    }

    public static T Add<T>(string path) where T : Component, new() { return Obj(path).AddComponent<T>(); }

    public static UISprite Sprite(string path, string spriteName, float fill = 1f)
    {
        UISprite s = Add<UISprite>(path);
        s.spriteName = spriteName;
        s.fillAmount = fill;
        return s;
    }

    public static UILabel Label(string path, string text = "")
    {
        UILabel l = Add<UILabel>(path);
        l.text = text;
        return l;
    }

    /// <summary>Makes the object hittable by the gaze and wires its gaze callbacks.</summary>
    public static GameObject Gaze(string path, UnityAction enter, UnityAction exit, UnityAction click = null)
    {
        GameObject go = Obj(path);
        // The gaze raycast needs a collider; an existing one is kept.
        if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        On(trigger, EventTriggerType.PointerEnter, enter);
        On(trigger, EventTriggerType.PointerExit, exit);
        On(trigger, EventTriggerType.PointerClick, click);
        return go;
    }

    private static void On(EventTrigger trigger, EventTriggerType type, UnityAction call)
    {
        // A null callback adds no entry, so the object is still hittable but does nothing for that
        // event.
        if (call == null) return;
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }

    /// <summary>The camera rig every scene with a headset view has.</summary>
    public static Camera Head(int cullingMask = -1)
    {
        Obj("CardboardMain/Head").AddComponent<CardboardHead>();
        GameObject cam = Obj("CardboardMain/Head/Main Camera");
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.cullingMask = cullingMask;
        // The head path is cached, so this finds the CardboardHead added above.
        cam.AddComponent<StereoController>().Head = Obj("CardboardMain/Head").GetComponent<CardboardHead>();
        return camera;
    }
}
