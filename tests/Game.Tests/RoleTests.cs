// Tests of the home page roles' random idle animations (MainPageRandomIdle).
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RoleTests
{
    /// <summary>
    /// A new temporary data folder and an engine restart, so no saved state carries over between
    /// tests.
    /// </summary>
    static void FreshStart()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        EngineLoop.SetDataFolder(folder);
        EngineLoop.Restart();
    }

    [Fact]
    public void ARandomIdlePlaysThroughOnceAndTheRoleGoesBackToIdle()
    {
        FreshStart();
        GameObject princess = new GameObject("princess");
        Animator animator = princess.AddComponent<Animator>();
        MainPageRandomIdle randomIdle = princess.AddComponent<MainPageRandomIdle>();
        randomIdle.AnimationsArray = new string[] { "aniWave" };
        randomIdle.intervalTime = 0.5f;

        // At most 20 ticks of 0.05 seconds, one second in all, for the 0.5 second interval to pick
        // the random animation.
        for (int i = 0; i < 20 && !animator.GetCurrentAnimatorStateInfo(0).IsName("aniWave"); i++)
        {
            EngineLoop.Tick(0.05f);
        }
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("aniWave"));
        // isEnable is false while a random animation plays.
        Assert.False(randomIdle.isEnable);

        // The stand-in's states last one second; the idle comes back only once it has played through.
        for (int i = 0; i < 15; i++)
        {
            EngineLoop.Tick(0.05f);
        }
        // 0.75 seconds after it started, the wave is still playing.
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("aniWave"));
        for (int i = 0; i < 10; i++)
        {
            EngineLoop.Tick(0.05f);
        }
        // After 1.25 seconds the wave has finished, idle is back and random picks are enabled
        // again.
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("aniIdle"));
        Assert.True(randomIdle.isEnable);
    }
}
