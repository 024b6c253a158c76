// Tests of the race bonus points: the map's points building, the bonus pages it lists and the
// points they earn.
using System.Collections.Generic;
using System.Linq;
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameScene;

public class BonusTests
{
    static GameObject Dialog<T>() where T : Component
    {
        T dialog = Object.FindObjectOfType<T>();
        return dialog == null ? null : dialog.gameObject;
    }

    static string State
    {
        get { return Singleton<GameProgressData>.Instance.GetRaceBonusPointsState(); }
    }

    [Fact]
    public void TheMapsPointsBuildingListsThreeRandomBonusPagesWhoseGoButtonsOpenThem()
    {
        // The dress-up tutorial is done, so the race tutorial leaves only the points building open.
        GameObject art = MapTests.StartMap(false);
        Singleton<GameProgressData>.Instance.DisenableFirstRunMiniGame();
        MapTests.WaitForSlide();
        Assert.True(WJUtils.FindGameObjectByNameInAllChildren(art, "Race_Finger").activeSelf);
        MapTests.TapInWorld(MapTests.Building(art, 7));
        Wait(1.5f);

        GameObject dialog = Dialog<BonusPointsDialog>();
        string[] pages = State.Split(',').Select(page => page.Split('|')).Select(page => { Assert.Equal("0", page[1]); return page[0]; }).ToArray();
        Assert.Equal(3, pages.Distinct().Count());
        for (int i = 0; i < 3; i++)
        {
            GameObject item = dialog.transform.Find("Item_" + i).gameObject;
            Assert.Equal("PageNumber" + pages[i] + "_off", WJUtils.FindComponent<UISprite>(item, "Icon").spriteName);
            Assert.Equal(0f, WJUtils.FindComponent<UIProgressBar>(item, "BonusProgressBar").value);
        }
        Tap(dialog.transform.Find("Item_1/Go").gameObject);
        Wait(0.5f);
        Assert.Equal(((PageNumber)int.Parse(pages[1])).ToString(), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AFinishedBonusPageEarnsItsPointOnceAndTheListIsDrawnAgainOnceTheRaceHasUsedIt()
    {
        GameScene.Start();
        Singleton<GameProgressData>.Instance.SetRaceBonusPointsState("7|0,8|1,10|0");
        Assert.True(Singleton<GameProgressData>.Instance.IsSceneInRaceBonusPointsState((int)PageNumber.P008));
        Assert.False(Singleton<GameProgressData>.Instance.IsSceneInRaceBonusPointsState((int)PageNumber.P004));
        Assert.True(Singleton<GameProgressData>.Instance.GetSceneStateInRaceBonusPointsState((int)PageNumber.P006));

        // The heart flies to the finished page's bar, which fills; the dialog then closes itself.
        BonusExplainDialog.ShowDialog(PageNumber.P005, Vector3.zero);
        Wait(2.5f);
        Assert.Equal("7|1,8|1,10|0", State);
        GameObject bar = Dialog<BonusExplainDialog>().transform.Find("BonusProgressBar_0").gameObject;
        Assert.Equal(1f, bar.GetComponent<UIProgressBar>().value);
        Assert.Equal("PageNumber7_on", WJUtils.FindComponent<UISprite>(bar, "icon").spriteName);
        Assert.True(bar.transform.Find("ToggleItem/toggle").gameObject.activeSelf);
        Wait(3f);
        Assert.Null(Dialog<BonusExplainDialog>());

        // A point already earned is not earned again, and its page has no Go button in the list.
        Assert.False(Singleton<GameProgressData>.Instance.ChangeRaceBonusPointsState((int)PageNumber.P005));
        BonusExplainDialog.ShowDialog(PageNumber.P005, Vector3.zero);
        Wait(5.5f);
        Assert.Equal("7|1,8|1,10|0", State);
        Assert.Null(Dialog<BonusExplainDialog>());
        BonusPointsDialog.ShowDialog(null);
        Wait(0.5f);
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Dialog<BonusPointsDialog>().transform.Find("Item_" + i + "/Go").GetComponent<Collider>().enabled));
        Object.Destroy(Dialog<BonusPointsDialog>());

        // Once the race has used the points the list is empty, and the next dialog draws three
        // pages; the race is among them only where the spa is bought.
        HashSet<string> drawn = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            if (i == 20)
            {
                NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
            }
            Singleton<GameProgressData>.Instance.SetRaceBonusPointsState(string.Empty);
            BonusPointsDialog.ShowDialog(null);
            Wait(0.1f);
            Object.Destroy(Dialog<BonusPointsDialog>());
            drawn.Add((i < 20 ? "free:" : "spa:") + State.Replace("|0", ""));
        }
        Assert.DoesNotContain(drawn, pages => pages.StartsWith("free:") && pages.Split(':', ',').Contains("9"));
        Assert.Contains(drawn, pages => pages.StartsWith("spa:") && pages.Split(':', ',').Contains("9"));
        Assert.All(drawn, pages => Assert.Equal(3, pages.Split(':')[1].Split(',').Distinct().Count()));
    }
}
