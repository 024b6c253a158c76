// Tests of the map's scroll view (XMScrollview).
using UnityEngine;
using Xunit;
using static GameScene;

public class ScrollTests
{
    [Fact]
    public void TheMapScrollsWithADragAndSpringsBackInsideItsLimits()
    {
        Start();
        // The map's camera sees 10 units of height on the 720 pixel screen: 72 pixels a unit.
        GameObject cam = GameObject.Find("Main Camera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = cam.GetComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        camera.depth = -1f;
        cam.AddComponent<UICamera>();
        GameObject view = new GameObject("XMScrollView");
        view.AddComponent<BoxCollider>().size = new Vector3(40f, 10f, 1f);
        Transform grid = new GameObject("lsv__Grid").transform;
        grid.parent = view.transform;
        XMScrollview scrollview = view.AddComponent<XMScrollview>();

        // As the map does: the spring is off while the grid slides in, and the slide's end is kept.
        scrollview.springEnable = false;
        grid.localPosition = new Vector3(-16f, 0f, 0f);
        Wait(0.2f);
        scrollview.springEnable = true;
        scrollview.ResetPullPoint();
        Wait(0.5f);
        Assert.Equal(-16f, grid.localPosition.x, 3);

        Vector2 start = new Vector2(640f, 360f);
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 4; i++) Touch(start + new Vector2(36f * i, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(144f, 0f), TouchPhase.Ended);
        Wait(1f);
        Assert.Equal(-14f, grid.localPosition.x, 2);

        // Dragged past the left limit, the grid follows at half pace and springs back on release.
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 10; i++) Touch(start - new Vector2(36f * i, 0f), TouchPhase.Moved);
        Wait(1f);
        Assert.True(grid.localPosition.x < -17f && grid.localPosition.x > -19f);
        Touch(start - new Vector2(360f, 0f), TouchPhase.Ended);
        Wait(1f);
        Assert.Equal(-17f, grid.localPosition.x, 2);
    }
}
