// Tests of Timer, which calls back once its delay has passed.
using System.IO;
using UnityEngine;
using Xunit;

public class TimerTests
{
    [Fact]
    public void TimeUpIsCalledOnceWhenTheDelayHasPassed()
    {
        // A fresh random data folder and an engine restart keep saved state and earlier objects
        // from reaching this timer.
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        var timer = new GameObject("timer").AddComponent<Timer>();
        int calls = 0;
        timer.StartToTick(t => calls++, 0.5f);

        // Four ticks of 0.1 s make 0.4 s, still short of the 0.5 s delay, so nothing is called
        // yet.
        for (int i = 0; i < 4; i++) EngineLoop.Tick(0.1f);
        Assert.Equal(0, calls);
        // Five more ticks bring the time to 0.9 s; the callback has run once only, and the timer
        // has stopped.
        for (int i = 0; i < 5; i++) EngineLoop.Tick(0.1f);
        Assert.Equal(1, calls);
        Assert.False(timer.IsStart);
    }
}
