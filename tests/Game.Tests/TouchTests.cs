// Tests of XMNGUIEventDelegate's taps, double taps and drags.
using UnityEngine;
using Xunit;
using static GameScene;

public class TouchTests
{
    [Fact]
    public void ATapOnAnEventDelegateIsAClickAndAQuickSecondTapADoubleTouch()
    {
        GameObject root = Start();
        GameObject button = AddBox(root, "Button", new Vector3(100f, 50f, 0f));
        XMNGUIEventDelegate touch = button.AddComponent<XMNGUIEventDelegate>();
        int begins = 0, ends = 0, clicks = 0, doubles = 0;
        touch.OnTouchBegin += sender => begins++;
        touch.OnTouchEnd += sender => ends++;
        touch.OnClick += sender => clicks++;
        touch.OnDoubleTouch += sender => doubles++;

        // The first tap raises begin, end and click, but no double touch, because no earlier tap
        // precedes it.
        Tap(button);
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { begins, ends, clicks, doubles });
        // The begin position is the screen point that Tap pressed, which is the button's own
        // screen point.
        Assert.Equal(ScreenPoint(button), touch.PixelTouchBeginPos);

        // No time passes between the two taps, so the second counts as a double touch and still as
        // a click.
        Tap(button);
        Assert.Equal(new[] { 2, 2, 2, 1 }, new[] { begins, ends, clicks, doubles });

        // A tap beside the button reaches nothing.
        Touch(ScreenPoint(button) + new Vector2(80f, 0f), TouchPhase.Began);
        Touch(ScreenPoint(button) + new Vector2(80f, 0f), TouchPhase.Ended);
        // Begins stays at 2, and nothing else is checked: the miss must not start a touch at all.
        Assert.Equal(2, begins);
    }

    [Fact]
    public void ADragPastDragMinDistanceMovesButIsNoClick()
    {
        GameObject root = Start();
        GameObject button = AddBox(root, "Button", Vector3.zero);
        XMNGUIEventDelegate touch = button.AddComponent<XMNGUIEventDelegate>();
        int ends = 0, clicks = 0;
        Vector2 moved = Vector2.zero;
        touch.OnTouchEnd += sender => ends++;
        touch.OnClick += sender => clicks++;
        // OnMoving reports each move as a delta, so the sum is the whole drag: 15 + 15 = 30
        // pixels.
        touch.OnMoving += (sender, delta) => moved += delta;

        // 30 pixels, still over the button, but past its 20-pixel drag distance.
        Vector2 start = ScreenPoint(button);
        Touch(start, TouchPhase.Began);
        Touch(start + new Vector2(15f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(30f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(30f, 0f), TouchPhase.Ended);
        Assert.Equal(new Vector2(30f, 0f), moved);
        // The total offset is measured from the touch's begin point, and it matches the summed
        // deltas.
        Assert.Equal(new Vector2(30f, 0f), touch.PixelTotalOffsetPos);
        // The end is still reported after a drag; only the click is withheld.
        Assert.Equal(1, ends);
        Assert.Equal(0, clicks);

        // A small slip of the finger is still a tap.
        Touch(start, TouchPhase.Began);
        // 12 pixels stays under the drag distance, so this release counts as the first click.
        Touch(start + new Vector2(12f, 0f), TouchPhase.Moved);
        Touch(start + new Vector2(12f, 0f), TouchPhase.Ended);
        Assert.Equal(1, clicks);
    }
}
