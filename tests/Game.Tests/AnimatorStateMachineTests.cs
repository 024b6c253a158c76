// Tests of the home page's animator state machine behaviour (MainPageAnimatorStateMachine).
using System.IO;
using UnityEngine;
using Xunit;

public class AnimatorStateMachineTests
{
    [Fact]
    public void EnteringIdleClearsTheMainPageState()
    {
        // Each test gets its own empty data folder before the restart, so nothing saved by an
        // earlier test is read back here.
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        var animator = new GameObject("princess").AddComponent<Animator>();
        animator.GetBehaviour<MainPageAnimatorStateMachine>();
        animator.SetInteger("mainpagestate", 3);

        animator.Play("aniWave");
        EngineLoop.Tick(0.1f);
        Assert.Equal(3, animator.GetInteger("mainpagestate"));
        // Only entering the idle state clears the integer: after aniWave it still reads 3, after
        // aniIdle it reads 0.
        animator.Play("aniIdle");
        EngineLoop.Tick(0.1f);
        Assert.Equal(0, animator.GetInteger("mainpagestate"));
    }
}
