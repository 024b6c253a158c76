// Tests of the coins: flying coins and hearts, the coin label and the coin store, and the low-coin
// tip.
using System.Globalization;
using System.IO;
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

public class CoinsTests
{
    /// <summary>
    /// The child is parented at once, so paths such as "CoinsLab" under CoinsPanel resolve when the
    /// page code looks them up.
    /// </summary>
    static GameObject AddChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Each frame is 0.02 seconds, so Run(50) advances one second.
    /// </summary>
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
        // This icon's world position is the coins' destination, read below through
        // PlayerCoins.Instance.coinsIconTF.
        AddChild(counter, "coinsIcon").transform.localPosition = new Vector3(-500, 300, 0);
        AddChild(counter, "AddCoins").AddComponent<UIButton>();
        counter.AddComponent<PlayerCoins>();
        GameObject bar = AddChild(root, "HeartProgressBar");
        bar.AddComponent<UIProgressBar>().value = 0;
        AddChild(bar, "Heart").transform.localPosition = new Vector3(500, 300, 0);
        // One frame passes before PlayerCoins.Instance is read below.
        Run(1);

        // A reward of 25 coins is paid at once; the callback comes when the last coin arrives.
        int coins = Singleton<GameProgressData>.Instance.GetCoins();
        bool arrived = false;
        // The balance rises by all 25 coins at this call, before any coin has flown.
        FlyCoins.CreateCoins(Vector3.zero, PlayerCoins.Instance.coinsIconTF.position, 25, Vector3.one, counter, () => arrived = true);
        Assert.Equal(coins + 25, Singleton<GameProgressData>.Instance.GetCoins());
        // After 10 frames (0.2 s) the coins are still in flight; after 110 frames (2.2 s) the last
        // has landed and no FlyCoin object is left.
        Run(10);
        Assert.False(arrived);
        Run(100);
        Assert.True(arrived);
        Assert.Null(GameObject.Find("FlyCoin"));

        // Two hearts of 0.6 fill the bar, which stops at full.
        float last = -1f;
        // Each callback receives the bar's value; the two hearts add up to 1.2, and the bar and
        // the last value stop at 1.
        FlyHeart.CreateHeart(Vector3.zero, 0.6f, (float barValue) => last = barValue);
        FlyHeart.CreateHeart(Vector3.zero, 0.6f, (float barValue) => last = barValue);
        Run(10);
        // At 0.2 seconds neither heart has arrived, so last keeps its -1.
        Assert.Equal(-1f, last);
        Run(50);
        Assert.Equal(1f, last);
        Assert.Equal(1f, bar.GetComponent<UIProgressBar>().value);
    }

    [Fact]
    public void TheCoinLabelCountsUpToTheBalanceStopsAt99999AndItsAddButtonOpensTheCoinStoreWhosePaidPackagesPay()
    {
        GameScene.Start();
        PlayerCoins counter = PlayerCoins.CreateCoinsLabel();
        Run(1);
        UILabel label = counter.gameObject.FindComponent<UILabel>("CoinsLab");
        // A freshly started game holds 800 coins.
        Assert.Equal("800", label.text);

        // A change of the balance is counted up to in 1.5 seconds.
        Singleton<GameProgressData>.Instance.ChangeCoins(1000);
        // After 40 frames (0.8 s) the count from 800 to 1800 is part-way; the label is parsed with
        // NumberStyles.Number because it carries group separators, as in "1,800".
        Run(40);
        Assert.InRange(int.Parse(label.text, System.Globalization.NumberStyles.Number), 1200, 1500);
        // At 80 frames (1.6 s) the 1.5-second count is done and the label shows 1800 in the
        // current culture's N0 format.
        Run(40);
        Assert.Equal(string.Format("{0:N0}", 1800), label.text);

        // Past the cap the balance is kept and the label stops at 99,999.
        Singleton<GameProgressData>.Instance.ChangeCoins(200000);
        // Adding 200000 to 1800 gives 201800, which the balance keeps while the label stops at
        // 99,999.
        Run(80);
        Assert.Equal(string.Format("{0:N0}", 99999), label.text);
        Assert.Equal(201800, Singleton<GameProgressData>.Instance.GetCoins());

        // AddCoins opens the coin store, whose packages stay unpaid on the phone's store here.
        GameScene.Tap(counter.gameObject.FindGameObjectByNameInAllChildren("AddCoins"));
        Run(25);
        CoinStore store = Object.FindObjectOfType<CoinStore>();
        Assert.Equal(new[] { "Package_0", "Package_1" }, store.StoreItems.Select(item => item.name).ToArray());
        GameScene.Tap(store.StoreItems[1].gameObject);
        // The tap asks the platform to buy the package by its IapId; nothing is paid, so the
        // balance stays at 201800.
        Assert.Contains("Purchase(" + StoreTemplate.Tem("Package_1").IapId + ")", NativePlatform.Calls);
        Assert.Equal(201800, Singleton<GameProgressData>.Instance.GetCoins());

        // Paid on the phone, a package pays its coins: 300 for the first, 1000 for the second.
        NativePlatform.PayNextPurchase();
        GameScene.Tap(store.StoreItems[0].gameObject);
        NativePlatform.PayNextPurchase();
        GameScene.Tap(store.StoreItems[1].gameObject);
        Assert.Equal(203100, Singleton<GameProgressData>.Instance.GetCoins());
        GameScene.Tap(store.gameObject.FindGameObjectByName("Close"));
        Run(25);
        Assert.Null(Object.FindObjectOfType<CoinStore>());
    }

    [Fact]
    public void WhereDigitsAreGroupedWithAPeriodTheCoinLabelKeepsCountingUp()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE groups digits with a period, so the label must read "1.800" back as 1800 for the
        // count to go on to 1900.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            GameScene.Start();
            UILabel label = PlayerCoins.CreateCoinsLabel().gameObject.FindComponent<UILabel>("CoinsLab");
            Singleton<GameProgressData>.Instance.ChangeCoins(1000);
            Run(80);
            Assert.Equal("1.800", label.text);
            Singleton<GameProgressData>.Instance.ChangeCoins(100);
            Run(80);
            Assert.Equal("1.900", label.text);
        }
        finally
        {
            // The culture is put back even when an assertion fails, so later tests keep the
            // culture they started with.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TheLowCoinTipShowsOneOfItsTwoTipsTextAndPictureAlikeAndCloses()
    {
        GameScene.Start();
        CoinTipDialog.ShowDialog(null);
        Run(25);
        GameObject tip = Object.FindObjectOfType<CoinTipDialog>().gameObject;
        string picture = tip.FindComponent<UISprite>("GameTip").spriteName;
        Assert.Contains(picture, new[] { "CoinTip_0", "CoinTip_1" });
        // "CoinTip_" is 8 characters, so Substring(8) of "CoinTip_1" gives "1", and the text must
        // be the one from the key CoinNotEnough_Label_1.
        Assert.Equal(StringsTemplate.Tem("CoinNotEnough_Label_" + picture.Substring(8)).text, tip.FindComponent<UILabel>("TextTips_txt").text);
        GameScene.Tap(tip.FindGameObjectByName("Close"));
        Run(25);
        Assert.Null(Object.FindObjectOfType<CoinTipDialog>());
    }
}
