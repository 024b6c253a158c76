// Tests of the game's tweens: the mask's fade, the spline's speed, the touch node's halo and the
// tray's finger hint.
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class TweenTests
{
    static void FreshEngine()
    {
        // Each call gets a new folder, created before use, so no saved data is shared between
        // tests.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        EngineLoop.SetDataFolder(folder);
        // The restart clears the frame loop, so tweens and objects from an earlier test cannot
        // tick here.
        EngineLoop.Restart();
    }

    static MaskPanel MakeMaskPanel()
    {
        // The mask child and its sprite are built first, and MaskPanel is added to the parent
        // last.
        GameObject panel = new GameObject("MaskPanel");
        GameObject mask = new GameObject("mask");
        mask.transform.parent = panel.transform;
        mask.AddComponent<UISprite>();
        return panel.AddComponent<MaskPanel>();
    }

    static void Run(float seconds)
    {
        // The tick count is rounded so that float error cannot drop a step: 0.6 / 0.1 may come out
        // as 5.99…, which rounds to 6 ticks, and 10 s gives 100.
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.1f); i++)
        {
            EngineLoop.Tick(0.1f);
        }
    }

    [Fact]
    public void MaskPanelFadesOnTheFrameLoopAndCallsBackOnceAtTheEnd()
    {
        FreshEngine();
        MaskPanel panel = MakeMaskPanel();
        Color black = new Color(0f, 0f, 0f, 1f);
        int calls = 0;
        panel.MaskAction(black, 1f, () => calls++);

        // Half of the 1 s fade has run, so the callback must not have fired.
        Run(0.5f);
        Assert.Equal(0, calls);

        // At 1.1 s in all, the fade has passed its 1 s end: the colour is the target and the
        // callback has run once.
        Run(0.6f);
        Assert.Equal(black, panel.GetMaskColor());
        Assert.Equal(1, calls);
        // Extra time after the end must not repeat the callback.
        Run(0.5f);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void SplineMotionSpeedTweenIsReplacedByANewOneWithoutItsCallback()
    {
        FreshEngine();
        SplineMotion motion = new GameObject("Runner").AddComponent<SplineMotion>();
        string ends = "";
        motion.ChangeSpeedTween(8f, 1f, () => ends += "first");
        Run(0.5f);
        // After 0.5 s of the 1 s tween toward 8, a 0.5 s tween toward 2 replaces it.
        motion.ChangeSpeedTween(2f, 0.5f, () => ends += "second");
        Run(0.6f);
        Assert.Equal(2f, motion.speed);
        // Only the second callback ran; the replaced tween ends without calling its own.
        Assert.Equal("second", ends);
    }

    [Fact]
    public void TouchNodeHaloShrinksInASequenceThatPausesResumesAndReportsAMissAtItsEnd()
    {
        FreshEngine();
        SingleTouchNode node = WJUtils.InstantiatePrefab("Entities/P006/Prefab/SingleTouchNode").GetComponent<SingleTouchNode>();
        GameObject halo = node.transform.Find("Halo").gameObject;
        // The halo duration is set before ShowNode so that the shrink uses 1 s.
        node.haloDuration = 1f;
        string grades = "";
        node.onTouchNodeCallback += (GameObject sender, TouchNodeManager.E_TouchGrade grade) => grades += grade;

        node.ShowNode(Vector3.zero, 2);
        Run(0.5f);
        node.Pause();
        float paused = halo.transform.localScale.x;
        // During 2 s of pause the halo keeps its scale and no grade is reported.
        Run(2f);
        Assert.Equal(paused, halo.transform.localScale.x);
        Assert.Equal("", grades);

        node.Resume();
        // 0.5 s before the pause and 0.6 s after it make 1.1 s, past the 1 s halo, so the sequence
        // has ended.
        Run(0.6f);
        Assert.InRange(halo.transform.localScale.x, 0.89f, 0.91f);
        Assert.Equal("eMiss", grades);
        // After the miss the node destroys itself, and Unity's null check sees it as gone.
        Assert.True(node == null);
    }

    [Fact]
    public void TrayFingerTipLoopsItsSequenceOfPausesMovesAndCallbacksUntilItIsKilled()
    {
        GameObject root = GameScene.Start();
        GameObject sceneCamera = new GameObject("Main Camera");
        // The MainCamera tag lets the tray find this camera as the main one; it stands 10 units
        // back.
        sceneCamera.tag = "MainCamera";
        sceneCamera.transform.position = new Vector3(0f, 0f, -10f);
        sceneCamera.AddComponent<Camera>();
        GameObject trayObj = GameScene.AddChild(root, "TrayContainer_0", Vector3.zero);
        GameScene.AddChild(trayObj, "ControlRoot", Vector3.zero);
        GameObject finger = GameScene.AddChild(GameScene.AddChild(trayObj, "BgRoot", Vector3.zero), "finger", new Vector3(300f, 0f, 0f));
        TrayContainer tray = trayObj.AddComponent<TrayContainer>();
        tray.mTargetFingerPosObj = new GameObject("Target");
        // The finger's start is kept to measure how far it travels and to check its return at the
        // end.
        Vector3 origin = finger.transform.position;

        // A loop: a 1 s pause, then three times the finger shows, moves 2.5 s, hides and goes back,
        // and 0.3 s pass; 9.4 s in all.
        tray.SetFingerTipEnable(true, 1f);
        // Shows counts only the frames where the finger turns on, so each appearance counts once.
        int shows = 0;
        bool shown = false;
        float nearest = float.MaxValue;
        // 380 ticks of 0.05 s make 19 s, enough for two 9.4 s loops (18.8 s) of three shows each,
        // hence 6.
        for (int i = 0; i < 380; i++)
        {
            EngineLoop.Tick(0.05f);
            if (finger.activeSelf && !shown)
            {
                shows++;
            }
            shown = finger.activeSelf;
            if (shown)
            {
                // The distance is taken to the world origin at the finger's own depth, so only the
                // on-screen gap counts.
                nearest = Mathf.Min(nearest, (finger.transform.position - new Vector3(0f, 0f, origin.z)).magnitude);
            }
        }
        Assert.Equal(6, shows);
        // At some shown frame the finger came within a tenth of its start distance from that
        // point.
        Assert.True(nearest < 0.1f * (origin - new Vector3(0f, 0f, origin.z)).magnitude);

        tray.SetFingerTipEnable(false);
        // Ten seconds after the tip is disabled, more than a full loop, the finger stays hidden at
        // its start.
        Run(10f);
        Assert.False(finger.activeSelf);
        Assert.Equal(origin, finger.transform.position);
    }
}
