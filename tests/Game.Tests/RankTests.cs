// Tests of the ranking dialog: the player's row and the rank tiers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

public class RankTests
{
    static RankScrollContainer Ranking()
    {
        return Object.FindObjectOfType<RankDialog>().GetComponentInChildren<RankScrollContainer>();
    }

    /// <summary>The tier whose list holds the player's row, and the row's place in it.</summary>
    static KeyValuePair<string, int> PlayerRow()
    {
        foreach (KeyValuePair<string, List<RankItem>> tier in Ranking().LocationScrollItems)
        {
            int index = tier.Value.FindIndex(item => item != null && item.Template.key == "PlayerStarts_01");
            if (index >= 0)
            {
                Assert.Equal(index, tier.Value[index].transform.GetSiblingIndex());
                return new KeyValuePair<string, int>(tier.Key, index);
            }
        }
        return new KeyValuePair<string, int>(null, -1);
    }

    [Fact]
    public void TheMapsRankButtonShowsThePlayersPointsAndARaceResultMovesThePlayersRowUp()
    {
        MapTests.StartMap(false);
        MapTests.WaitForSlide();
        Tap(GameObject.Find("RankBtn"));
        Wait(1f);
        // A new player has 800 points: below RisingStarts_17's 876, above RisingStarts_18's 800.
        Assert.Equal(new KeyValuePair<string, int>("RisingStarts", 17), PlayerRow());
        Assert.Equal(1f, Ranking().GetScrollCheckBoxByType("RisingStarts").TargetPage.GetComponent<UIPanel>().alpha);
        // Another tier's tab shows that tier's page instead.
        Tap(Ranking().GetScrollCheckBoxByType("SuperStarts").gameObject);
        Assert.Equal(0f, Ranking().GetScrollCheckBoxByType("RisingStarts").TargetPage.GetComponent<UIPanel>().alpha);
        Assert.True(Ranking().GetScrollCheckBoxByType("SuperStarts").TargetPage.activeSelf);
        Assert.Equal(1f, Ranking().GetScrollCheckBoxByType("SuperStarts").TargetPage.GetComponent<UIPanel>().alpha);
        Wait(3f);
        Tap(WJUtils.FindGameObjectByNameInAllChildren(Object.FindObjectOfType<RankDialog>().gameObject, "Close"));
        Wait(0.5f);
        Assert.Null(Object.FindObjectOfType<RankDialog>());

        // Back from a race with 950 points, the map shows the row moving above RisingStarts_16's 998.
        Singleton<GameProgressData>.Instance.g_RaceBonusPoints = 950;
        LoadingScene.GotoScene("MainScene");
        Wait(0.2f);
        MapTests.StartMap(false, false);
        Wait(1f);
        Assert.Equal(950, Singleton<GameProgressData>.Instance.GetBonusPoints());
        Assert.Equal(new KeyValuePair<string, int>("RisingStarts", 17), PlayerRow());
        Wait(4f);
        Assert.Equal(new KeyValuePair<string, int>("RisingStarts", 16), PlayerRow());
        Assert.Equal("950", WJUtils.FindComponent<UILabel>(Ranking().GetScrollItems("RisingStarts")[16].gameObject, "PointsLabel").text);
        Singleton<GameProgressData>.Instance.g_RaceBonusPoints = 0;
    }

    /// <summary>The ranking shown from old to new points, and where the player's row ends.</summary>
    static KeyValuePair<string, int> Move(int originPoints, int newPoints)
    {
        Start();
        RankDialog.ShowDialog(originPoints, newPoints);
        Wait(10f);
        Assert.False(WJUtils.FindGameObjectByNameInAllChildren(Object.FindObjectOfType<RankDialog>().gameObject, "EventLayer").activeSelf);
        return PlayerRow();
    }

    [Fact]
    public void ThePlayersRowClimbsThroughEveryTierThatItsNewPointsPass()
    {
        // Within a tier; below the lowest threshold the first tier still holds the row.
        Assert.Equal(new KeyValuePair<string, int>("NewStarts", 19), Move(10, 70));
        // Past the lowest rows of RisingStarts (723) and ShootingStarts (2201), not EliteStarts (6414).
        Assert.Equal(new KeyValuePair<string, int>("ShootingStarts", 19), Move(700, 2300));
        Assert.Equal(1f, Ranking().GetScrollCheckBoxByType("ShootingStarts").TargetPage.GetComponent<UIPanel>().alpha);
        Assert.False(Ranking().GetScrollCheckBoxByType("RisingStarts").TargetPage.activeSelf);
        // The top tier has no tier above it.
        Assert.Equal(new KeyValuePair<string, int>("SuperStarts", 0), Move(50000, 60000));
        // A tier's lowest points belong to it; unchanged points leave the row where it is.
        Assert.Equal(new KeyValuePair<string, int>("RisingStarts", 19), Move(723, 723));
    }
}
