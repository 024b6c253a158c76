// Tests of the sound switch and of the texts in the phone's language.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Two tests: one checks that the mute flag on WJSound2D is kept across an engine restart and sets
/// the background AudioSource's volume, 0 when muted and 1 when not; the other checks that a
/// LabelAdapter fills its UILabel with its key's text in the English setting.
/// </summary>
public class SoundTests
{
    [Fact]
    public void MuteSurvivesARestartAndSilencesTheMusic()
    {
        // A new random data folder holds no saved setting, so the app starts unmuted.
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        Assert.False(WJSound2D.Mute);
        WJSound2D.Mute = true;

        // The restart keeps that folder, so the mute set above must be read back.
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        Assert.True(WJSound2D.Mute);
        Common.PlayBackground("BGM:Homepage");
        Assert.Equal(0f, WJApplication.AppInstance.GetComponent<AudioSource>().volume);

        WJSound2D.Mute = false;
        Assert.Equal(1f, WJApplication.AppInstance.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void ALabelShowsTheTextOfItsKeyInThePhonesLanguage()
    {
        GameObject label = GameScene.AddChild(GameScene.Start(), "TextTips_txt", Vector3.zero);
        label.AddComponent<UILabel>();
        label.AddComponent<LabelAdapter>().stringKey = "CoinNotEnough_Label_0";
        EngineLoop.Tick(0.02f);
        Assert.Equal(SystemLanguage.English, TORVILOR.SettingReader.ScriptableObject.Language);
        Assert.Equal("Go to Horse Parkour to get more coins!", label.GetComponent<UILabel>().text);
    }
}
