// Tests of a scroll list's item (ScrollItem) and of the map's scroll view (XMScrollview).
using UnityEngine;
using Xunit;
using static GameScene;

public class ScrollTests
{
    // A vertical list page and one item in it, made from the item view as the lists make them.
    static ScrollItem AddItem(GameObject root, out GameObject list)
    {
        list = AddChild(root, "ItemsList", Vector3.zero);
        list.AddComponent<UIPanel>();
        list.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        return ScrollItem.Generate("UI/Utils/ScrollItem", "Hair_01", list.transform, new Vector3(0f, 100f, 0f), new Vector2(60f, 60f));
    }

    [Fact]
    public void AnItemReportsATapAsAClickAndAPullAcrossTheListAsADropThenComesBack()
    {
        GameObject list;
        ScrollItem item = AddItem(Start(), out list);
        GameObject icon = item.mIcon.gameObject;
        int clicks = 0, dragOuts = 0, moves = 0, drops = 0, returns = 0;
        item.OnClick += (ScrollItem sender) => clicks++;
        item.OnDragOut += (ScrollItem sender) => dragOuts++;
        item.OnMoving += (ScrollItem sender, Vector3 pos) => moves++;
        item.OnMoveEnd += (ScrollItem sender, Vector3 pos) => { drops++; return false; };
        item.OnReturnBack += (ScrollItem sender) => returns++;
        EngineLoop.Tick(0.02f);
        Assert.Equal("Icon_Hair_01", item.mIcon.spriteName);

        Tap(icon);
        Assert.Equal(1, clicks);

        Vector2 start = ScreenPoint(icon);
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 5; i++) Touch(start + new Vector2(-40f * i, 0f), TouchPhase.Moved);
        Assert.Equal(1, dragOuts);
        Assert.True(moves >= 1);
        Assert.True(icon.transform.localPosition.x < -100f);
        Touch(start + new Vector2(-200f, 0f), TouchPhase.Ended);
        Assert.Equal(1, drops);
        Wait(0.4f);
        Assert.Equal(Vector3.zero, icon.transform.localPosition);
        Assert.Equal(1, returns);
        Assert.Equal(1, clicks);

        // A move along the list scrolls the list and leaves the icon in it.
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 5; i++) Touch(start + new Vector2(0f, 30f * i), TouchPhase.Moved);
        Touch(start + new Vector2(0f, 150f), TouchPhase.Ended);
        Assert.Equal(150f, list.transform.localPosition.y, 3);
        Assert.Equal(Vector3.zero, icon.transform.localPosition);
        Assert.Equal(1, dragOuts);
        Assert.Equal(1, clicks);
    }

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
