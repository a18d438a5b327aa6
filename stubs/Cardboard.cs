// Stand-in for the headset SDK (a device): no sensors or lenses. The head pose, the gazed object
// and the trigger come from the host's typed commands. Each frame it tests the gaze ray and, like
// the SDK's gaze input module, sends pointer exit / enter (and click on the trigger) to the
// handlers on the gazed object and its parents.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Cardboard
{
    private static Cardboard sdk;

    public static Cardboard SDK
    {
        get
        {
            if (sdk == null)
            {
                sdk = new Cardboard();
                Engine.BeforeFrame += sdk.Tick;
            }
            return sdk;
        }
    }

    public bool EnableSettingsButton = true;
    /// <summary>True for the frame in which the headset trigger was pressed.</summary>
    public bool Triggered;

    /// <summary>What the user looks at (host: look).</summary>
    public GameObject gazed;
    /// <summary>The head pose from the device (host: turn).</summary>
    public Quaternion headRotation = Quaternion.identity;
    /// <summary>Moves the gaze pointer (host: look); run after the old object's exit, before the new one's enter.</summary>
    public System.Action movePointer;
    private bool pendingClick;
    private GameObject hovered;
    /// <summary>Each of the head's objects' place relative to the head, taken when first seen (a scene places them for the unturned head).</summary>
    private readonly Dictionary<Transform, Vector3> offsets = new Dictionary<Transform, Vector3>();

    public void Recenter()
    {
        headRotation = Quaternion.identity;
    }

    public void PressTrigger() { pendingClick = true; }

    private void Tick()
    {
        Triggered = pendingClick;
        pendingClick = false;
        CardboardHead head = null;
        foreach (GameObject go in Engine.Objects)
            if (head == null && go.activeInHierarchy) head = go.GetComponent<CardboardHead>();
        if (head != null)
        {
            foreach (Transform t in Engine.AllOf(head.transform))
            {
                if (!offsets.ContainsKey(t)) offsets[t] = t.position - head.transform.position;
                t.position = head.transform.position + headRotation * offsets[t];
                t.rotation = headRotation;
            }
        }
        // Like the event system's ray caster, only objects on the main camera's layers take the gaze.
        RaycastHit hit;
        Camera camera = Camera.main;
        GameObject now = head != null && Physics.Raycast(head.Gaze, out hit) ? hit.collider.gameObject : null;
        if (now != null && camera != null && (camera.cullingMask & (1 << now.layer)) == 0) now = null;
        if (now != hovered)
        {
            GameObject old = hovered;
            hovered = now;
            List<GameObject> oldChain = Chain(old), newChain = Chain(now);
            foreach (GameObject go in oldChain)
                if (!newChain.Contains(go)) Send<IPointerExitHandler>(go, h => h.OnPointerExit(new PointerEventData()));
            MovePointer();
            foreach (GameObject go in newChain)
                if (!oldChain.Contains(go)) Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData()));
        }
        MovePointer();
        if (Triggered && now != null)
        {
            foreach (GameObject go in Chain(now))
            {
                if (go.GetComponent<IPointerClickHandler>() == null) continue;
                Send<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
                break;
            }
        }
    }

    private void MovePointer()
    {
        System.Action move = movePointer;
        movePointer = null;
        if (move != null) move();
    }

    private static List<GameObject> Chain(GameObject go)
    {
        List<GameObject> list = new List<GameObject>();
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent) list.Add(t.gameObject);
        return list;
    }

    private static void Send<T>(GameObject go, System.Action<T> call) where T : class
    {
        if (go == null || go.destroyed) return;
        foreach (Component c in go.components.ToArray())
            if (c is T && !c.destroyed) call(c as T);
    }
}

public class CardboardHead : MonoBehaviour
{
    /// <summary>The ray from the head along its view, aimed at what the user looks at.</summary>
    public Ray Gaze
    {
        get
        {
            Ray ray = new Ray(transform.position, transform.rotation * Vector3.forward);
            ray.target = Cardboard.SDK.gazed;
            return ray;
        }
    }
}

public class StereoController : MonoBehaviour
{
    public CardboardHead Head;
}

public class CardboardEye : MonoBehaviour
{
    public int toggleCullingMask;
}
