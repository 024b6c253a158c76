using System.IO;
using UnityEngine;

/// <summary>
/// The shared start of page tests: a fresh app (its own data folder, a 1280 x 720 screen, the
/// WJApplication object) and the scene objects that every page looks up by name: "UI Root" with
/// its orthographic UICamera camera (one UI unit is one pixel, the screen's centre at the root's
/// origin), the Screen_* anchors under it, and a main camera tagged MainCamera. Then fingers on it.
/// </summary>
internal static class GameScene
{
    static readonly string[] Anchors = { "Screen_Top", "Screen_Bottom", "Screen_TopLeft",
        "Screen_TopRight", "Screen_BottomLeft", "Screen_BottomRight", "Screen_Center" };

    /// <summary>The fresh app and scene; gives the UI Root.</summary>
    public static GameObject Start()
    {
        string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(data);
        EngineLoop.SetDataFolder(data);
        EngineLoop.Restart();
        EngineLoop.SetScreenSize(1280, 720);
        new GameObject("WJApplication").AddComponent<WJApplication>();
        return BuildScene();
    }

    /// <summary>The scene objects alone, as a newly loaded scene brings them; gives the UI Root.</summary>
    public static GameObject BuildScene()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        Camera camera = AddChild(root, "Camera", Vector3.zero).AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 1f;
        camera.nearClipPlane = -10f;
        camera.farClipPlane = 10f;
        camera.gameObject.AddComponent<UICamera>();
        foreach (string name in Anchors)
        {
            AddChild(root, name, Vector3.zero).AddComponent<UIAnchor>().side =
                (UIAnchor.Side)System.Enum.Parse(typeof(UIAnchor.Side), name.Substring("Screen_".Length));
        }

        GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.transform.position = new Vector3(0f, 1f, -10f);
        main.AddComponent<Camera>();
        return root;
    }

    public static GameObject AddChild(GameObject parent, string name, Vector3 localPos)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPos;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// A list page of shipped items as a scene holds it: the page with its "ItemsList" scroll view
    /// and a ScrollLayer of that item type, whose fields are set before it wakes.
    /// </summary>
    public static GameObject AddScrollLayer(GameObject parent, string type, UIScrollView.Movement movement,
        Vector3 itemOffset, float itemSpace, Vector2 itemDragValue)
    {
        GameObject page = AddChild(parent, type, Vector3.zero);
        page.SetActive(false);
        GameObject items = AddChild(page, "ItemsList", Vector3.zero);
        items.AddComponent<UIPanel>();
        items.AddComponent<UIScrollView>().movement = movement;
        ScrollLayer layer = page.AddComponent<ScrollLayer>();
        layer.ScrollItemPrefabPath = "UI/Utils/ScrollItem";
        layer.ScrollItemType = type;
        layer.ItemOffset = itemOffset;
        layer.ItemSpace = itemSpace;
        layer.ItemDragValue = itemDragValue;
        page.SetActive(true);
        return page;
    }

    /// <summary>A mini game's empty heart bar, with its heart, and its Next button, hidden until the game is done.</summary>
    public static void AddHeartBarAndNext(GameObject root)
    {
        GameObject bar = AddChild(root, "HeartProgressBar", new Vector3(0f, 300f, 0f));
        bar.AddComponent<UIProgressBar>().value = 0f;
        AddChild(bar, "Heart", Vector3.zero);
        AddBox(root, "NextSceneBtn", new Vector3(500f, 250f, 0f)).AddComponent<UIButton>().gameObject.SetActive(false);
    }

    /// <summary>A child with a 100 x 100 collider, for touches to hit.</summary>
    public static GameObject AddBox(GameObject parent, string name, Vector3 localPos)
    {
        GameObject go = AddChild(parent, name, localPos);
        go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
        return go;
    }

    public static Vector2 ScreenPoint(GameObject go)
    {
        return UICamera.mainCamera.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>The finger as the next frame sees it, and that frame.</summary>
    public static void Touch(Vector2 pos, TouchPhase phase)
    {
        EngineLoop.SetTouch(0, pos, phase);
        EngineLoop.Tick(0.02f);
    }

    public static void Tap(GameObject go)
    {
        Touch(ScreenPoint(go), TouchPhase.Began);
        Touch(ScreenPoint(go), TouchPhase.Ended);
    }

    /// <summary>The finger goes down at from, moves to to in ten frames and is lifted there.</summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
        Touch(from, TouchPhase.Began);
        for (int i = 1; i <= 10; i++) Touch(from + (to - from) * (i / 10f), TouchPhase.Moved);
        Touch(to, TouchPhase.Ended);
    }

    public static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            EngineLoop.Tick(0.02f);
        }
    }
}
