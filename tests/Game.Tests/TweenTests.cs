using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class TweenTests
{
    static void FreshEngine()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        EngineLoop.SetDataFolder(folder);
        EngineLoop.Restart();
    }

    static MaskPanel MakeMaskPanel()
    {
        GameObject panel = new GameObject("MaskPanel");
        GameObject mask = new GameObject("mask");
        mask.transform.parent = panel.transform;
        mask.AddComponent<UISprite>();
        return panel.AddComponent<MaskPanel>();
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.1f); i++)
        {
            EngineLoop.Tick(0.1f);
        }
    }

    [Fact]
    public void MaskPanelFadesLinearlyOnTheFrameLoopAndCallsBackOnceAtTheEnd()
    {
        FreshEngine();
        MaskPanel panel = MakeMaskPanel();
        Color black = new Color(0f, 0f, 0f, 1f);
        int calls = 0;
        panel.MaskAction(black, 1f, () => calls++);

        Run(0.5f);
        Assert.InRange(panel.GetMaskColor().a, 0.45f, 0.55f);
        Assert.Equal(0, calls);

        Run(0.6f);
        Assert.Equal(black, panel.GetMaskColor());
        Assert.Equal(1, calls);
        Run(0.5f);
        Assert.Equal(1, calls);

        // A restart of the app leaves no old fade behind, and the next fade plays.
        panel.MaskAction(Color.white, 1f, () => calls++);
        FreshEngine();
        MaskPanel next = MakeMaskPanel();
        next.MaskAction(Color.white, 1f, null);
        Run(1.1f);
        Assert.Equal(Color.white, next.GetMaskColor());
        Assert.Equal(1, calls);
    }

    [Fact]
    public void SplineMotionSpeedTweenEasesOutAndANewOneReplacesTheOldWithoutItsCallback()
    {
        FreshEngine();
        SplineMotion motion = new GameObject("Runner").AddComponent<SplineMotion>();
        string ends = "";
        motion.ChangeSpeedTween(8f, 1f, () => ends += "first");

        // The default ease slows towards the end: three quarters of the way at half the time.
        Run(0.5f);
        Assert.InRange(motion.speed, 5.9f, 6.1f);

        motion.ChangeSpeedTween(2f, 0.5f, () => ends += "second");
        Run(0.3f);
        Assert.InRange(motion.speed, 2.5f, 2.8f);
        Run(0.3f);
        Assert.Equal(2f, motion.speed);
        Assert.Equal("second", ends);
    }
}
