using System.IO;
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static void StartUI()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject cam = new GameObject("Camera");
        cam.transform.parent = root.transform;
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) EngineLoop.Tick(0.02f);
    }

    [Fact]
    public void AnUnpaidPurchaseIsNotReportedAndClosingTheStoreIs()
    {
        StartUI();
        int purchases = 0, hides = 0;
        ED_Void onPurchased = () => purchases++;
        ED_Void onHide = () => hides++;
        Store.OnStorePurchasedCallback += onPurchased;
        Store.OnHide += onHide;
        try
        {
            Store.ShowMainStore();
            Run(30);
            Store store = Object.FindObjectOfType<Store>();
            Assert.Equal(new[] { "GetAll", "NoAds", "Spa", "TakePhotos", "CleanHouse", "HorseDress", "HorseFood", "PrincessDress" },
                store.StoreItems.Select(item => item.name).ToArray());

            // Buying everything fails on the phone's store: no purchase, no coins, the price stays.
            int coins = Singleton<GameProgressData>.Instance.GetCoins();
            GameObject getAll = store.StoreItems[0].gameObject;
            getAll.SendMessage("OnClick");
            Run(5);
            Assert.Contains("Purchase(" + StoreTemplate.Tem("GetAll").IapId + ")", NativePlatform.Calls);
            Assert.Equal(0, purchases);
            Assert.Equal(coins, Singleton<GameProgressData>.Instance.GetCoins());
            Assert.True(getAll.FindGameObjectByName("Price").activeSelf);
            Assert.False(getAll.FindGameObjectByName("Purchased").activeSelf);

            store.gameObject.FindGameObjectByName("Close").SendMessage("OnClick");
            Run(30);
            Assert.Equal(1, hides);
            Assert.Null(Object.FindObjectOfType<Store>());

            // A lock's mini store offers its one product.
            Store.ShowMiniStore(Store.StoreType.Spa);
            Run(30);
            Assert.Equal(new[] { "Spa" }, Object.FindObjectOfType<Store>().StoreItems.Select(item => item.name).ToArray());
        }
        finally
        {
            Store.OnStorePurchasedCallback -= onPurchased;
            Store.OnHide -= onHide;
        }
    }
}
