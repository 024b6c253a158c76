using System.IO;
using UnityEngine;

/// <summary>
/// A fresh app with a 1280 x 720 screen seen through an NGUI root ("UI Root") and its UICamera,
/// so one UI unit is one pixel with the screen's centre at the root's origin; and a finger on it.
/// </summary>
internal static class TouchScene
{
    public static GameObject StartUI()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        EngineLoop.SetScreenSize(1280, 720);
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject cam = new GameObject("UICamera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 1f;
        cam.AddComponent<UICamera>();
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

    public static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            EngineLoop.Tick(0.02f);
        }
    }
}
