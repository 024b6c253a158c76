using System.IO;
using UnityEngine;
using Xunit;

public class CoinsTests
{
    static GameObject AddChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) EngineLoop.Tick(0.02f);
    }

    [Fact]
    public void FlyingCoinsArePaidAndAHeartFillsTheBarWhenItArrives()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        // The page's coin counter and heart bar, as its scene holds them.
        GameObject counter = AddChild(root, "CoinsPanel");
        AddChild(counter, "CoinsLab").AddComponent<UILabel>();
        AddChild(counter, "coinsIcon").transform.localPosition = new Vector3(-500, 300, 0);
        AddChild(counter, "AddCoins").AddComponent<UIButton>();
        counter.AddComponent<PlayerCoins>();
        GameObject bar = AddChild(root, "HeartProgressBar");
        bar.AddComponent<UIProgressBar>().value = 0;
        AddChild(bar, "Heart").transform.localPosition = new Vector3(500, 300, 0);
        Run(1);

        // A reward of 25 coins is paid at once; the callback comes when the last coin arrives.
        int coins = Singleton<GameProgressData>.Instance.GetCoins();
        bool arrived = false;
        FlyCoins.CreateCoins(Vector3.zero, PlayerCoins.Instance.coinsIconTF.position, 25, Vector3.one, counter, () => arrived = true);
        Assert.Equal(coins + 25, Singleton<GameProgressData>.Instance.GetCoins());
        Run(10);
        Assert.False(arrived);
        Run(100);
        Assert.True(arrived);
        Assert.Null(GameObject.Find("FlyCoin"));

        // Two hearts of 0.6 fill the bar, which stops at full.
        float last = -1f;
        FlyHeart.CreateHeart(Vector3.zero, 0.6f, (float barValue) => last = barValue);
        FlyHeart.CreateHeart(Vector3.zero, 0.6f, (float barValue) => last = barValue);
        Run(10);
        Assert.Equal(-1f, last);
        Run(50);
        Assert.Equal(1f, last);
        Assert.Equal(1f, bar.GetComponent<UIProgressBar>().value);
    }
}
