using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void MuteSurvivesARestartAndSilencesTheMusic()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        Assert.False(WJSound2D.Mute);
        WJSound2D.Mute = true;

        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        Assert.True(WJSound2D.Mute);
        Common.PlayBackground("BGM:Homepage");
        Assert.Equal(0f, WJApplication.AppInstance.GetComponent<AudioSource>().volume);

        WJSound2D.Mute = false;
        Assert.Equal(1f, WJApplication.AppInstance.GetComponent<AudioSource>().volume);
    }
}
