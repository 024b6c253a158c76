// Tests of the store, the locks of items and pages, and the unlock by reward videos.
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
    public void TheMainStoreListsEveryProductShowsTheBoughtMarkForWhatIsOwnedAndAPaidGetAllPays300Coins()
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

        // Paid on the phone, GetAll pays 300 coins, tells the game and shows every product bought.
        int coins = Singleton<GameProgressData>.Instance.GetCoins(), told = 0;
        ED_Void onPurchased = () => told++;
        Store.OnStorePurchasedCallback += onPurchased;
        NativePlatform.PayNextPurchase();
        Tap(store.StoreItems[0].gameObject);
        Wait(0.1f);
        Store.OnStorePurchasedCallback -= onPurchased;
        Assert.Equal(1, told);
        Assert.Equal(coins + 300, Singleton<GameProgressData>.Instance.GetCoins());
        Assert.All(store.StoreItems, item => Assert.True(item.gameObject.FindGameObjectByName("Purchased").activeSelf));
        Assert.False(store.StoreItems[0].GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ALockedPageOffersItsMiniStoreAndAVideoUnlockAndLiftsWhenBought()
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
        Assert.True(panel.gameObject.FindGameObjectByName("getfree").activeSelf);
        Wait(2f);
        Assert.Equal(0, lifted);

        // Bought, the panel lifts at its next check and tells the page.
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        Wait(1.5f);
        Assert.Equal(1, lifted);
        Assert.True(panel == null);
    }

    [Fact]
    public void ALockedPageUnlocksOnceItsCountOfVideosIsWatchedAndGetSpendsOnlyThatCount()
    {
        Start();
        int lifted = 0, got = 0;
        SceneLockPanel panel = SceneLockPanel.Popup("P003", Store.StoreType.Spa);
        panel.eventCallBack += () => lifted++;
        ED_Void onGet = () => got++;
        GetFreePanel.OnGetFreeCallback += onGet;
        try
        {
            Wait(1.1f);
            Tap(Object.FindObjectOfType<Store>().gameObject.FindGameObjectByName("Close"));
            Wait(0.5f);
            Tap(panel.gameObject.FindGameObjectByName("getfree"));
            Wait(0.5f);

            // The page needs 15 watched videos; with none ready the panel waits for one.
            GameObject getFree = Object.FindObjectOfType<GetFreePanel>().gameObject;
            Assert.Equal("Permanently get the game - Horse Bath", Find<UILabel>(getFree, "UnlockLabel").text);
            Assert.Equal("0/15", Find<UILabel>(getFree, "Times").text);
            Assert.True(getFree.FindGameObjectByName("connecting").activeSelf);
            GameObject watch = getFree.FindGameObjectByName("watch"), get = getFree.FindGameObjectByName("get");
            Assert.False(watch.activeSelf);

            // A video ready shows Watch at the next check; watched, it counts one.
            NativePlatform.LoadRewardVideo();
            Wait(1f);
            Assert.True(watch.activeSelf);
            Tap(watch);
            Wait(0.4f);
            Assert.Equal("1/15", Find<UILabel>(getFree, "Times").text);
            Assert.Equal(1f / 15f, Find<UISprite>(getFree, "schedule").fillAmount, 3);
            Assert.False(watch.activeSelf);

            // The fifteenth watched video shows Get instead of Watch, which gets the page and spends the 15.
            for (int i = 0; i < 14; i++) NativePlatform.LoadRewardVideo();
            Wait(1f);
            for (int i = 0; i < 14; i++) Tap(watch);
            Wait(0.4f);
            Assert.Equal("15/15", Find<UILabel>(getFree, "Times").text);
            Assert.Equal(1f, Find<UISprite>(getFree, "schedule").fillAmount, 3);
            Assert.False(watch.activeSelf);
            Assert.True(get.activeSelf);
            Assert.False(GetFreePanel.IsUnlock("P003"));
            Tap(get);
            Wait(1.5f);
            Assert.Equal(1, got);
            Assert.True(GetFreePanel.IsUnlock("P003"));
            Assert.True(Common.IsSpaPurchased());
            Assert.Equal(0, PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES"));
            Assert.Null(Object.FindObjectOfType<GetFreePanel>());
            Assert.Equal(1, lifted);
            Assert.True(panel == null);

            // The count is shared by the pages: 17 saved offer Get at once, with no video ready, and 2 are kept.
            PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", 17);
            GetFreePanel.Popup("P005");
            Wait(0.5f);
            getFree = Object.FindObjectOfType<GetFreePanel>().gameObject;
            Assert.Equal("15/15", Find<UILabel>(getFree, "Times").text);
            Tap(getFree.FindGameObjectByName("get"));
            Assert.True(GetFreePanel.IsUnlock("P005"));
            Assert.Equal(2, PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES"));
        }
        finally
        {
            GetFreePanel.OnGetFreeCallback -= onGet;
        }
    }
}
