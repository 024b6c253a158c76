using UnityEngine;
using Xunit;
using static GameScene;

public class DragTests
{
    [Fact]
    public void ADraggedTrayItemFollowsTheFingerAndGoesBackOnRelease()
    {
        GameObject root = Start();
        GameObject trayObj = AddChild(root, "TrayContainer_0", Vector3.zero);
        GameObject brush = AddBox(AddChild(trayObj, "ControlRoot", Vector3.zero), "Brush", new Vector3(-200f, 0f, 0f));
        AddChild(trayObj, "BgRoot", Vector3.zero);
        TrayContainer tray = trayObj.AddComponent<TrayContainer>();
        int goBacks = 0;
        tray.OnGoBack += (DragObject sender) => { goBacks++; return false; };

        // The tray starts out of the screen, and its items can be touched once it has moved in.
        Assert.True(trayObj.transform.localPosition.y < -500f);
        bool movedIn = false;
        tray.MoveIn(() => movedIn = true);
        Wait(0.6f);
        Assert.True(movedIn);
        Assert.True(brush.GetComponent<Collider>().enabled);

        Vector2 start = ScreenPoint(brush);
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 10; i++) Touch(start + new Vector2(20f * i, 10f * i), TouchPhase.Moved);
        for (int i = 0; i < 20; i++) Touch(start + new Vector2(200f, 100f), TouchPhase.Stationary);
        Assert.InRange(brush.transform.localPosition.x, -5f, 5f);
        Assert.InRange(brush.transform.localPosition.y, 95f, 105f);
        Assert.Equal(0, goBacks);

        Touch(start + new Vector2(200f, 100f), TouchPhase.Ended);
        Wait(0.4f);
        Assert.Equal(new Vector3(-200f, 0f, 0f), brush.transform.localPosition);
        Assert.Equal(1, goBacks);
    }

    [Fact]
    public void ATapOnARewardBoxIsAClickWithItsTagAndADragIsNot()
    {
        GameObject root = Start();
        GameObject boxes = AddChild(root, "RewardsContainer", Vector3.zero);
        for (int i = 0; i < 8; i++) AddBox(boxes, "RewardsBox_" + i, new Vector3(-420f + 120f * i, 0f, 0f));
        RewardsContainer rewards = new RewardsContainer();
        int clicked = -1;
        int clicks = 0;
        rewards.OnClick = (DragObject sender) => { clicked = sender.Tag; clicks++; return false; };
        rewards.InitRewards(boxes);
        EngineLoop.Tick(0.02f);

        Vector2 box5 = ScreenPoint(boxes.transform.Find("RewardsBox_5").gameObject);
        Touch(box5, TouchPhase.Began);
        Touch(box5 + new Vector2(4f, 0f), TouchPhase.Moved);
        Touch(box5 + new Vector2(4f, 0f), TouchPhase.Ended);
        Assert.Equal(1, clicks);
        Assert.Equal(rewards.mTagList[5], clicked);

        // A drag across the box, back and forth, is no click, and the box stays where it is.
        Vector2 box2 = ScreenPoint(boxes.transform.Find("RewardsBox_2").gameObject);
        Touch(box2, TouchPhase.Began);
        Touch(box2 + new Vector2(60f, 0f), TouchPhase.Moved);
        Touch(box2, TouchPhase.Moved);
        Touch(box2, TouchPhase.Ended);
        Assert.Equal(1, clicks);
        Assert.Equal(new Vector3(-180f, 0f, 0f), boxes.transform.Find("RewardsBox_2").localPosition);
    }
}
