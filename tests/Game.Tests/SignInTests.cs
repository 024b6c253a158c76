// Tests of the daily sign-in: its day rules, its boxes and its reward draws.
using System;
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;

public class SignInTests
{
    static string Today(int times)
    {
        return DateTime.Today.Year + "/" + DateTime.Today.Month + "/" + DateTime.Today.Day + "_" + times;
    }

    static GameObject Find(string name)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("SignIn"), name);
    }

    static SignRewardsTemplate Reward(int box)
    {
        return SignRewardsTemplate.Dic().Values.First(r => r.ID == Find("RewardsBox_" + box).GetComponent<DragObject>().Tag);
    }

    static int CoinsOf(params int[] boxes)
    {
        return boxes.Select(Reward).Where(r => r.Type == "Coin").Sum(r => r.Number);
    }

    /// <summary>The sign-in of a fresh app whose last sign-in was daysAgo days before with that streak.</summary>
    static SignInManager SignInAfter(int daysAgo, int times)
    {
        Start();
        DateTime last = DateTime.Today.AddDays(-daysAgo);
        Singleton<GameProgressData>.Instance.SaveSignInfo(last.Year + "/" + last.Month + "/" + last.Day + "_" + times);
        new GameObject("SignTest").AddComponent<SignTest>();
        Wait(0.5f);
        return UnityEngine.Object.FindObjectOfType<SignInManager>();
    }

    [Fact]
    public void TheStreakCountsConsecutiveDaysAndItsFifthDayOpensEveryBoxWithoutVideos()
    {
        // Signed today already: nothing is shown and nothing changes.
        Assert.Null(SignInAfter(0, 2));
        Assert.Equal(Today(2), Singleton<GameProgressData>.Instance.GetSignInfo());
        // A missed day starts the streak again.
        Assert.NotNull(SignInAfter(2, 3));
        Assert.Equal(Today(1), Singleton<GameProgressData>.Instance.GetSignInfo());
        Assert.True(Find("day_0").transform.Find("arrow_No").gameObject.activeSelf);

        // The fourth day in a row: days 1 to 3 are signed, today is the fourth; one box is paid, one
        // more for a watched video, and Finish shows the others without paying them.
        SignInAfter(1, 3);
        Assert.Equal(Today(4), Singleton<GameProgressData>.Instance.GetSignInfo());
        Assert.False(Find("day_2").transform.Find("Signed_No").gameObject.activeSelf);
        Assert.True(Find("day_3").transform.Find("arrow_No").gameObject.activeSelf);
        Assert.False(Find("AllRewardsBtn").activeSelf);
        int coins = Singleton<GameProgressData>.Instance.GetCoins() + CoinsOf(0, 1);
        Tap(Find("RewardsBox_0"));
        Wait(3f);
        Assert.False(Find("MoreRewardsBtn").activeSelf);
        NativePlatform.LoadRewardVideo();
        Wait(0.1f);
        Tap(Find("MoreRewardsBtn"));
        Tap(Find("RewardsBox_1"));
        Wait(3f);
        Assert.False(Find("RewardsBox_1").transform.Find("Box").gameObject.activeSelf);
        Tap(Find("FinishBtn"));
        Wait(9f);
        Assert.Equal(coins, Singleton<GameProgressData>.Instance.GetCoins());
        Assert.False(Find("SignInScene").activeSelf);

        // The fifth day: every box opens at once and all are paid; the streak then starts over.
        SignInAfter(1, 4);
        Assert.Equal(Today(0), Singleton<GameProgressData>.Instance.GetSignInfo());
        coins = Singleton<GameProgressData>.Instance.GetCoins() + CoinsOf(0, 1, 2, 3, 4, 5, 6, 7);
        Tap(Find("AllRewardsBtn"));
        Wait(9f);
        Assert.Equal(coins, Singleton<GameProgressData>.Instance.GetCoins());
        Assert.Equal(3, SignRewardsTemplate.Dic().Values.Count(r => r.Type == "Food" && Singleton<GameProgressData>.Instance.GetFood(r.key) == 1));
        Assert.Equal(1, SignRewardsTemplate.Dic().Values.Count(r => r.Type == "Dress" && Singleton<GameProgressData>.Instance.IsPurchasedByCoin(r.key)));
        Assert.False(Find("SignInScene").activeSelf);
    }

    [Fact]
    public void ALaterMapOpensTheDaysSignInWhoseChosenBoxIsPaidAndSavedOnceADay()
    {
        MapTests.StartMap(false);
        MapTests.WaitForSlide();
        Assert.Equal(Today(1), Singleton<GameProgressData>.Instance.GetSignInfo());

        GameObject box = Find("RewardsBox_5");
        SignRewardsTemplate reward = SignRewardsTemplate.Dic().Values.First(r => r.ID == box.GetComponent<DragObject>().Tag);
        int coins = Singleton<GameProgressData>.Instance.GetCoins();
        Tap(box);
        Wait(1.5f);
        Assert.Equal(reward.Type == "Coin" ? coins + reward.Number : coins, Singleton<GameProgressData>.Instance.GetCoins());
        Assert.Equal(reward.Type == "Food" ? reward.Number : 0, Singleton<GameProgressData>.Instance.GetFood(reward.key));
        Assert.Equal(reward.Type == "Dress", Singleton<GameProgressData>.Instance.IsPurchasedByCoin(reward.key));

        // One box a day: the others are greyed and don't open; Close comes once the reward has arrived.
        Assert.False(Find("RewardsBox_2").GetComponent<Collider>().enabled);
        Wait(2f);
        Tap(Find("CloseBtn"));
        Assert.False(Find("SignInScene").activeSelf);

        // The same day the map shows no sign-in.
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        MapTests.StartMap(false, false);
        MapTests.WaitForSlide();
        Assert.Null(GameObject.Find("SignIn"));
    }

    [Fact]
    public void RewardsAreDrawnByWeightWithoutRepeatsFourCoinsThreeFoodsAndADressShuffledOverTheBoxes()
    {
        Start();
        // A reward of no weight is never drawn while another can be, and none is drawn twice.
        int heavy = 0;
        for (int i = 0; i < 500; i++)
        {
            RandomRewards rewards = new RandomRewards(10, 0);
            rewards.AddReward(10, 9);
            rewards.AddReward(20, 1);
            rewards.AddReward(30, 0);
            int[] two = rewards.RandomByNumber(2);
            Assert.Equal(new[] { 10, 20 }, two.OrderBy(id => id));
            heavy += two[0] == 10 ? 1 : 0;
        }
        Assert.InRange(heavy, 400, 490);
        RandomRewards pair = new RandomRewards(1, 0);
        pair.AddReward(1, 1);
        pair.AddReward(2, 1);
        Assert.Null(pair.RandomByNumber(2));
        System.Collections.Generic.List<int> order = new System.Collections.Generic.List<int> { 0, 1, 2, 3 };
        Assert.Equal(new[] { 0, 1, 2, 3 }, RandomRewards.RandomByArrays(order).OrderBy(i => i));
        Assert.Empty(order);

        GameObject boxes = new GameObject("RewardsContainer");
        for (int i = 0; i < 8; i++)
        {
            AddChild(boxes, "RewardsBox_" + i, Vector3.zero);
        }
        RewardsContainer container = new RewardsContainer();
        container.InitRewards(boxes);
        Assert.Equal(8, container.mTagList.Distinct().Count());
        Assert.Equal(new[] { "Coin", "Coin", "Coin", "Coin", "Dress", "Food", "Food", "Food" },
            container.mTagList.Select(id => SignRewardsTemplate.Tem(container.IdKeyDic[id]).Type).OrderBy(t => t));
    }
}
