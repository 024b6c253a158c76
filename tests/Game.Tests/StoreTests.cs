using System.Linq;
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;

public class StoreTests
{
    static T Find<T>(GameObject parent, string name) where T : Component
    {
        return parent.FindComponent<T>(name);
    }

    [Fact]
    public void ALockedItemOpensItsMiniStoreWhosePurchaseStaysUnpaidAndLiftsOnceBought()
    {
        GameObject root = Start();
        // A lock as a page holds one: a box with its lock mark and its video mark.
        GameObject lockGo = AddBox(root, "Lock", Vector3.zero);
        LockObject lockObj = lockGo.AddComponent<LockObject>();
        lockObj.LockType = Store.StoreType.PrincessDress;
        lockObj.LockObj = AddChild(lockGo, "lock", Vector3.zero);
        lockObj.GetFreeObj = AddChild(lockGo, "getfree", Vector3.zero);
        int hides = 0;
        ED_Void onHide = () => hides++;
        Store.OnHide += onHide;
        try
        {
            // Nothing is bought and no video is ready: the lock mark shows.
            Wait(0.1f);
            Assert.True(lockObj.LockObj.activeSelf);
            Assert.False(lockObj.GetFreeObj.activeSelf);

            // The press opens the mini store of the lock's product, once; the store reports no price here.
            Tap(lockGo);
            Wait(0.5f);
            Store store = Assert.Single(Object.FindObjectsOfType<Store>());
            StoreItem item = Assert.Single(store.StoreItems);
            Assert.Equal("PrincessDress", item.name);
            Assert.Equal("unknown", Find<UILabel>(item.gameObject, "Price").text);

            // The purchase fails on the phone's store: no coins, the price stays, the lock too.
            int coins = Singleton<GameProgressData>.Instance.GetCoins();
            Tap(item.gameObject);
            Wait(0.1f);
            Assert.Contains("Purchase(" + StoreTemplate.Tem("PrincessDress").IapId + ")", NativePlatform.Calls);
            Assert.Equal(coins, Singleton<GameProgressData>.Instance.GetCoins());
            Assert.True(item.gameObject.FindGameObjectByName("Price").activeSelf);
            Assert.False(item.gameObject.FindGameObjectByName("Purchased").activeSelf);
            Tap(store.gameObject.FindGameObjectByName("Close"));
            Wait(0.5f);
            Assert.Equal(1, hides);
            Assert.Null(Object.FindObjectOfType<Store>());
            Wait(2f);
            Assert.True(lockObj != null);

            // Once the phone reports it bought, the lock lifts at its next check.
            NativePlatform.MarkOwned(StoreTemplate.Tem("PrincessDress").IapId);
            Wait(2f);
            Assert.True(lockObj == null);
        }
        finally
        {
            Store.OnHide -= onHide;
        }
    }

    [Fact]
    public void TheMainStoreListsEveryProductAndShowsTheBoughtMarkForWhatIsOwned()
    {
        Start();
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        Store.ShowMainStore();
        Wait(0.5f);
        Store store = Object.FindObjectOfType<Store>();
        Assert.Equal(new[] { "GetAll", "NoAds", "Spa", "TakePhotos", "CleanHouse", "HorseDress", "HorseFood", "PrincessDress" },
            store.StoreItems.Select(item => item.name).ToArray());
        foreach (StoreItem item in store.StoreItems)
        {
            bool bought = item.name == "Spa";
            Assert.Equal(bought, item.gameObject.FindGameObjectByName("Purchased").activeSelf);
            Assert.Equal(!bought, item.gameObject.FindGameObjectByName("Price").activeSelf);
            Assert.Equal(!bought, item.GetComponent<Collider>().enabled);
            Assert.Equal(StoreTemplate.Tem(item.name).Icon, item.GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void ALockedPageOffersItsMiniStoreAndAVideoUnlockThatCountsNoVideoHereAndLiftsWhenBought()
    {
        Start();
        int lifted = 0;
        SceneLockPanel panel = SceneLockPanel.Popup("P003", Store.StoreType.Spa);
        panel.eventCallBack += () => lifted++;

        // Once the panel is up, the page's mini store shows the spa; the video unlock comes half a second later.
        Wait(1.1f);
        Store store = Object.FindObjectOfType<Store>();
        Assert.Equal("Spa", Assert.Single(store.StoreItems).name);
        Tap(store.gameObject.FindGameObjectByName("Close"));
        Wait(0.5f);
        GameObject getFree = panel.gameObject.FindGameObjectByName("getfree");
        Assert.True(getFree.activeSelf);

        // The page needs 15 watched videos; none is ever ready here, so the count stays at 0 and
        // the panel waits for one instead of offering to watch or to get the page.
        Tap(getFree);
        Wait(1.5f);
        GameObject getFreePanel = Object.FindObjectOfType<GetFreePanel>().gameObject;
        Assert.Equal("Permanently get the game - Horse Bath", Find<UILabel>(getFreePanel, "UnlockLabel").text);
        Assert.Equal("0/15", Find<UILabel>(getFreePanel, "Times").text);
        Assert.Equal(0f, Find<UISprite>(getFreePanel, "schedule").fillAmount);
        Assert.True(getFreePanel.FindGameObjectByName("connecting").activeSelf);
        Assert.False(getFreePanel.FindGameObjectByName("watch").activeSelf);
        Assert.False(getFreePanel.FindGameObjectByName("get").activeSelf);
        Tap(getFreePanel.FindGameObjectByName("Close"));
        Wait(0.5f);
        Assert.Null(Object.FindObjectOfType<GetFreePanel>());
        Assert.False(GetFreePanel.IsUnlock("P003"));
        Assert.False(Common.IsSpaPurchased());
        Wait(2f);
        Assert.Equal(0, lifted);

        // Bought, the panel lifts at its next check and tells the page.
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        Wait(1.5f);
        Assert.Equal(1, lifted);
        Assert.True(panel == null);
    }
}
