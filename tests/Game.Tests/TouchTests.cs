using UnityEngine;
using Xunit;
using static TouchScene;

public class TouchTests
{
    [Fact]
    public void ATapOnAnEventDelegateIsAClickAndAQuickSecondTapADoubleTouch()
    {
        GameObject root = StartUI();
        GameObject button = AddBox(root, "Button", new Vector3(100f, 50f, 0f));
        XMNGUIEventDelegate touch = button.AddComponent<XMNGUIEventDelegate>();
        int begins = 0, ends = 0, clicks = 0, doubles = 0;
        touch.OnTouchBegin += sender => begins++;
        touch.OnTouchEnd += sender => ends++;
        touch.OnClick += sender => clicks++;
        touch.OnDoubleTouch += sender => doubles++;

        Tap(button);
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { begins, ends, clicks, doubles });
        Assert.Equal(ScreenPoint(button), touch.PixelTouchBeginPos);

        Tap(button);
        Assert.Equal(new[] { 2, 2, 2, 1 }, new[] { begins, ends, clicks, doubles });

        // A tap beside the button reaches nothing.
        Touch(ScreenPoint(button) + new Vector2(80f, 0f), TouchPhase.Began);
        Touch(ScreenPoint(button) + new Vector2(80f, 0f), TouchPhase.Ended);
        Assert.Equal(2, begins);
    }

    [Fact]
    public void ADragPastDragMinDistanceMovesButIsNoClick()
    {
        GameObject root = StartUI();
        GameObject button = AddBox(root, "Button", Vector3.zero);
        XMNGUIEventDelegate touch = button.AddComponent<XMNGUIEventDelegate>();
        int ends = 0, clicks = 0;
        Vector2 moved = Vector2.zero;
        touch.OnTouchEnd += sender => ends++;
        touch.OnClick += sender => clicks++;
        touch.OnMoving += (sender, delta) => moved += delta;

        // 30 pixels, still over the button, but past its 20-pixel drag distance.
        Vector2 start = ScreenPoint(button);
        Touch(start, TouchPhase.Began);
        Touch(start + new Vector2(15f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(30f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(30f, 0f), TouchPhase.Ended);
        Assert.Equal(new Vector2(30f, 0f), moved);
        Assert.Equal(new Vector2(30f, 0f), touch.PixelTotalOffsetPos);
        Assert.Equal(1, ends);
        Assert.Equal(0, clicks);

        // A small slip of the finger is still a tap.
        Touch(start, TouchPhase.Began);
        Touch(start + new Vector2(12f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(12f, 0f), TouchPhase.Ended);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void AMoveAlongAScrollListScrollsItWithTheFingerUntilRelease()
    {
        GameObject root = StartUI();
        GameObject list = AddChild(root, "ItemsList", Vector3.zero);
        UIScrollView scrollView = list.AddComponent<UIScrollView>();
        scrollView.movement = UIScrollView.Movement.Horizontal;
        GameObject item = AddChild(list, "Skin_01", Vector3.zero);
        GameObject icon = AddBox(item, "Icon", Vector3.zero);
        icon.AddComponent<UISprite>();
        item.AddComponent<ScrollItem>().Template = ScrollItemTemplate.Tem("Skin_01");
        EngineLoop.Tick(0.02f);

        Vector2 start = ScreenPoint(icon);
        Touch(start, TouchPhase.Began);
        Touch(start + new Vector2(40f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(80f, 0f), TouchPhase.Moved);
        Assert.Equal(80f, list.transform.localPosition.x, 3);
        Assert.Equal(-80f, scrollView.panel.clipOffset.x, 3);
        Assert.Equal(Vector3.zero, icon.transform.localPosition);

        // Once released, the list stays where it is while the finger moves elsewhere.
        Touch(start + new Vector2(80f, 0f), TouchPhase.Ended);
        Touch(start + new Vector2(300f, 0f), TouchPhase.Began);
        Touch(start + new Vector2(350f, 0f), TouchPhase.Moved);
        Assert.Equal(80f, list.transform.localPosition.x, 3);
    }
}
