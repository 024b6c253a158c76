// Replacement of NGUI's UICamera for this project, written from the game's calls: it turns the
// engine's touches (Input.touchCount / Input.GetTouch) into NGUI's messages, sent with SendMessage
// to the object whose collider the touch hits:
// - Began: the touch presses the object hit: OnPress(true).
// - Moved: once the touch is more than 10 pixels from where it began, the pressed object gets
//   OnDrag(delta) for each move (delta in screen pixels; the first one carries the whole move
//   since the press).
// - Ended: OnPress(false) to the pressed object; then, if the touch never began a drag and lifts
//   over the same object, OnClick, and OnDoubleClick too when it is that object's second click
//   within 0.25 seconds. Canceled sends OnPress(false) only.
// currentTouch and currentTouchID describe the touch during these messages. The hit is looked for
// through each UICamera's camera, the highest camera depth first, among colliders that the camera
// sees (on its layers, between its clip planes); of several hits, the one in the highest panel
// depth, then the highest widget depth, then the nearest wins. The first enabled UICamera reads
// the touches for all of them; without allowMultiTouch a finger that lands while another is down
// is ignored.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>One finger's state.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;             // where it is, in screen pixels
        public Vector2 delta;           // its move in the last frame
        internal Vector2 totalDelta;    // its move since it began
        public GameObject pressed;      // what it pressed; gets OnPress(false) and OnClick
        public GameObject dragged;      // what gets OnDrag
        public GameObject current;      // what is under it now
        public bool dragStarted;
        internal GameObject lastClicked;  // for OnDoubleClick
        internal float lastClickTime;
    }

    public delegate MouseOrTouch GetTouchCallback(int id, bool createIfMissing);

    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    public static GetTouchCallback GetTouch = FindTouch;

    private const float DragThreshold = 10f;      // pixels
    private const float DoubleClickTime = 0.25f;  // seconds

    private static readonly List<UICamera> sList = new List<UICamera>();
    private static readonly Dictionary<int, MouseOrTouch> sTouches = new Dictionary<int, MouseOrTouch>();
    private static int sFirstFinger = -1;

    public bool allowMultiTouch = true;

    private Camera mCamera;

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera first = First();
            return first != null ? first.cachedCamera : null;
        }
    }

    private Camera cachedCamera
    {
        get
        {
            if (mCamera == null)
                mCamera = GetComponent<Camera>();
            return mCamera;
        }
    }

    void OnEnable()
    {
        sList.Add(this);
    }

    void OnDisable()
    {
        sList.Remove(this);
    }

    void Update()
    {
        if (First() != this)
            return;
        if (Input.touchCount == 0)
            sFirstFinger = -1;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (!allowMultiTouch && sFirstFinger != -1 && sFirstFinger != touch.fingerId)
                continue;
            ProcessTouch(touch);
        }
    }

    private static UICamera First()
    {
        sList.RemoveAll(c => c == null);
        return sList.Count > 0 ? sList[0] : null;
    }

    private static MouseOrTouch FindTouch(int id, bool createIfMissing)
    {
        MouseOrTouch touch;
        if (!sTouches.TryGetValue(id, out touch) && createIfMissing)
        {
            touch = new MouseOrTouch();
            sTouches[id] = touch;
        }
        return touch;
    }

    private static void ProcessTouch(Touch t)
    {
        currentTouchID = t.fingerId;
        currentTouch = GetTouch(t.fingerId, true);
        currentTouch.pos = t.position;
        currentTouch.delta = t.phase == TouchPhase.Began ? Vector2.zero : t.deltaPosition;
        if (t.phase == TouchPhase.Began)
        {
            if (sFirstFinger == -1)
                sFirstFinger = t.fingerId;
            currentTouch.totalDelta = Vector2.zero;
            currentTouch.dragStarted = false;
            currentTouch.dragged = null;
            currentTouch.current = Raycast(t.position);
            currentTouch.pressed = currentTouch.current;
            Send(currentTouch.pressed, "OnPress", true);
        }
        else if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Ended)
        {
            currentTouch.current = Raycast(t.position);
            if (currentTouch.delta != Vector2.zero)
                Move(currentTouch);
        }
        if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
        {
            if (sFirstFinger == t.fingerId)
                sFirstFinger = -1;
            Release(currentTouch, t.phase == TouchPhase.Ended);
        }
        currentTouch = null;
        currentTouchID = -1;
    }

    private static void Move(MouseOrTouch touch)
    {
        touch.totalDelta += touch.delta;
        Vector2 delta = touch.delta;
        if (!touch.dragStarted && touch.pressed != null && touch.totalDelta.magnitude > DragThreshold)
        {
            // The first OnDrag carries the whole move since the press, so nothing is lost.
            touch.dragStarted = true;
            touch.dragged = touch.pressed;
            delta = touch.totalDelta;
        }
        if (touch.dragStarted)
            Send(touch.dragged, "OnDrag", delta);
    }

    private static void Release(MouseOrTouch touch, bool lifted)
    {
        GameObject pressed = touch.pressed;
        Send(pressed, "OnPress", false);
        if (lifted && pressed != null && !touch.dragStarted && touch.current == pressed)
        {
            float now = Time.realtimeSinceStartup;
            bool second = touch.lastClicked == pressed && now - touch.lastClickTime < DoubleClickTime;
            Send(pressed, "OnClick", null);
            if (second)
                Send(pressed, "OnDoubleClick", null);
            touch.lastClicked = second ? null : pressed;
            touch.lastClickTime = now;
        }
        touch.pressed = null;
        touch.dragged = null;
        touch.dragStarted = false;
    }

    /// <summary>An object that has been hidden hears nothing more.</summary>
    private static void Send(GameObject target, string message, object value)
    {
        if (target != null && target.activeInHierarchy)
            target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The object that a touch at this screen point hits, or null.</summary>
    private static GameObject Raycast(Vector2 screenPos)
    {
        List<UICamera> cameras = sList.FindAll(c => c != null && c.cachedCamera != null && c.cachedCamera.enabled);
        cameras.Sort((a, b) => b.cachedCamera.depth.CompareTo(a.cachedCamera.depth));
        foreach (UICamera ui in cameras)
        {
            Camera cam = ui.cachedCamera;
            RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(screenPos), cam.farClipPlane - cam.nearClipPlane, cam.cullingMask);
            GameObject best = null;
            int bestPanel = 0, bestWidget = 0;
            float bestDistance = 0f;
            foreach (RaycastHit hit in hits)
            {
                GameObject go = hit.collider.gameObject;
                UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
                UIWidget widget = go.GetComponent<UIWidget>();
                int panelDepth = panel != null ? panel.depth : int.MinValue;
                int widgetDepth = widget != null ? widget.depth : int.MinValue;
                if (best == null || panelDepth > bestPanel
                    || (panelDepth == bestPanel && (widgetDepth > bestWidget
                        || (widgetDepth == bestWidget && hit.distance < bestDistance))))
                {
                    best = go;
                    bestPanel = panelDepth;
                    bestWidget = widgetDepth;
                    bestDistance = hit.distance;
                }
            }
            if (best != null)
                return best;
        }
        return null;
    }
}
