// Tests of DragObject's taps and drags, on the sign-in's reward boxes.
using UnityEngine;
using Xunit;
using static GameScene;

public class DragTests
{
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
