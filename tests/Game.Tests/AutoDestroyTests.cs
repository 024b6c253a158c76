// Tests of WJAutoDestroy, which destroys its object once its delay has passed.
using System.IO;
using UnityEngine;
using Xunit;

public class AutoDestroyTests
{
    [Fact]
    public void TheObjectIsGoneAfterItsDelay()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        var effect = new GameObject("effect");
        effect.AddComponent<WJAutoDestroy>().Delay = 1f;

        for (int i = 0; i < 10; i++) EngineLoop.Tick(0.1f);
        Assert.True(effect != null);
        for (int i = 0; i < 3; i++) EngineLoop.Tick(0.1f);
        Assert.True(effect == null);
    }
}
