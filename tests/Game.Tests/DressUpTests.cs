// Tests of the princess's and the horse's dress-up pages (P001, P002) and of the dresses kept
// across a restart.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameScene;

public class DressUpTests
{
    // The objects of a dress-up page's scene that its code looks up: the list with a tab and a page
    // of items for each dress type, the finger tip, the coin mask, the heart bar, the Next button;
    // under "Art" the princess and the horse (the role models), the background and the camera with
    // its two other places. The page object is given back, without its page component.
    static GameObject BuildPageScene(bool freshApp, string listName, params string[] types)
    {
        GameObject root = freshApp ? Start() : BuildScene();
        GameObject list = AddChild(root, listName, new Vector3(0f, -250f, 0f));
        GameObject tabs = AddChild(list, "Types", Vector3.zero);
        for (int i = 0; i < types.Length; i++)
        {
            GameObject page = AddScrollLayer(list, types[i], UIScrollView.Movement.Horizontal,
                new Vector3(-550f, 0f, 0f), 110f, new Vector2(60f, 60f));
            ScrollCheckBox tab = AddBox(tabs, "Tab_" + types[i], new Vector3(-550f + 110f * i, 120f, 0f)).AddComponent<ScrollCheckBox>();
            tab.ScrollItemKey = types[i];
            tab.TargetPage = page;
        }
        list.AddComponent<ScrollContainer>();

        GameObject finger = AddChild(root, "finger", Vector3.zero);
        finger.AddComponent<Animator>();
        finger.AddComponent<Spine.Unity.SkeletonAnimator>();
        finger.AddComponent<FingerTipWithAnimator>();
        AddChild(root, "FlyCoinsMask", Vector3.zero);
        AddHeartBarAndNext(root);

        GameObject art = new GameObject("Art");
        GameObject.Find("Main Camera").transform.parent = art.transform;
        AddChild(art, "Camera_01", new Vector3(0f, 1.5f, -5f));
        AddChild(art, "Camera_02", new Vector3(0f, 0.5f, -5f));
        AddChild(art, "BackGround", Vector3.zero).AddComponent<NGUIEventDelegate>();
        AddModel(art, "princess", "princess");
        AddModel(art, "Horse", "horse").transform.localPosition = new Vector3(1.5f, 0f, 0f);
        return new GameObject("Page");
    }

    static GameObject AddModel(GameObject art, string name, string model)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Entities/Character/Prefab/" + model));
        go.name = name;
        go.transform.parent = art.transform;
        return go;
    }

    static P001Scene BuildP001(bool freshApp = true)
    {
        GameObject page = BuildPageScene(freshApp, "DressUpScrollContainer", "Dress", "Skin");
        GameObject.Find("Art/Horse").AddComponent<P001Horse>();
        page.AddComponent<RandomIdleController>();
        P001Scene scene = page.AddComponent<P001Scene>();
        // The list slides in, and its items scroll by once.
        Wait(5f);
        return scene;
    }

    static P002Scene BuildP002()
    {
        GameObject page = BuildPageScene(true, "HorseScrollContainer", "Mane", "HorseCoat");
        GameObject.Find("Art/princess").AddComponent<P002Princess>();
        P002Scene scene = page.AddComponent<P002Scene>();
        Wait(5f);
        return scene;
    }

    // The app is killed and started again, and its first object made.
    static void RestartApp()
    {
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();
    }

    static ScrollItem Item(string key)
    {
        foreach (ScrollItem item in Object.FindObjectsOfType<ScrollItem>())
        {
            if (item.key == key) return item;
        }
        return null;
    }

    // A tap on the item, then the time that the page takes before it takes the next.
    static void Pick(string key)
    {
        Tap(Item(key).mIcon.gameObject);
        Wait(1f);
    }

    static GameObject Worn(string mount, string part)
    {
        Transform found = GameObject.Find("Art/" + mount).transform.Find(part);
        return found == null || !found.gameObject.activeSelf ? null : found.gameObject;
    }

    [Fact]
    public void PickedAndDraggedItemsDressThePrincessCostCoinsAndFillTheHeartsUntilNextShows()
    {
        BuildP001();
        Assert.Equal(800, GameProgressData.Instance.GetCoins());
        Assert.NotNull(Worn("princess", "Princess_coat_10"));

        Pick("Dress_02");
        Assert.NotNull(Worn("princess", "dress_02"));
        Assert.Null(Worn("princess", "Princess_coat_10"));
        Assert.Equal("Dress_02", GameProgressData.Instance.QueryDress("1001", "Dress"));
        Assert.Equal(ScrollItem.State.Selected, Item("Dress_02").CurState);

        // An item pulled out of the list across it is put on too.
        Vector2 from = ScreenPoint(Item("Dress_03").mIcon.gameObject);
        Drag(from, from + new Vector2(0f, 200f));
        Wait(1f);
        Assert.NotNull(Worn("princess", "dress_04"));
        Assert.Null(Worn("princess", "dress_02"));

        // A dress that costs coins is bought, then put on.
        Assert.Equal(ScrollItem.State.Costed, Item("Dress_05").CurState);
        Pick("Dress_05");
        Assert.Equal(700, GameProgressData.Instance.GetCoins());
        Assert.True(GameProgressData.Instance.IsPurchasedByCoin("Dress_05"));
        Assert.NotNull(Worn("princess", "dress_07"));

        // Each new item sends a heart; the eighth fills the bar and Next shows.
        GameObject next = GameObject.Find("UI Root").transform.Find("NextSceneBtn").gameObject;
        foreach (string key in new[] { "Dress_04", "Dress_06", "Dress_01" })
        {
            Pick(key);
        }
        Tap(GameObject.Find("UI Root/DressUpScrollContainer/Types/Tab_Skin"));
        Pick("Skin_02");
        Assert.False(next.activeSelf);
        Pick("Skin_03");
        Assert.True(next.activeSelf);
        Assert.Equal(600, GameProgressData.Instance.GetCoins());
        Tap(next);
        Wait(1f);
        Assert.Equal("P003", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickedItemsDressTheHorseASecondTapTakesThemOffAndTheHeartsBringNext()
    {
        BuildP002();
        Assert.NotNull(Worn("Horse", "Mane"));
        Pick("Horsemane_02");
        Assert.NotNull(Worn("Horse", "Horsemane_02"));
        Assert.Null(Worn("Horse", "Mane"));
        Assert.Equal("Horsemane_02", GameProgressData.Instance.QueryDress("horse", "Mane"));

        // A second tap takes it off: the default mane comes back and the empty key is saved.
        Pick("Horsemane_02");
        Assert.Null(Worn("Horse", "Horsemane_02"));
        Assert.NotNull(Worn("Horse", "Mane"));
        Assert.Equal(string.Empty, GameProgressData.Instance.QueryDress("horse", "Mane"));

        foreach (string key in new[] { "Horsemane_03", "Horsemane_04", "Horsemane_05" }) Pick(key);
        Tap(GameObject.Find("UI Root/HorseScrollContainer/Types/Tab_HorseCoat"));
        Wait(3f);
        foreach (string key in new[] { "Horsecoat_01", "Horsecoat_05", "Horsecoat_02" }) Pick(key);
        // A coat is two halves, and both go when another coat is put on.
        GameObject horse = GameObject.Find("Art/Horse");
        Assert.Equal(2, horse.GetComponentsInChildren<SkinnedMeshRenderer>().Count(r => r.name == "Horsecoat_02"));
        Assert.DoesNotContain(horse.GetComponentsInChildren<SkinnedMeshRenderer>(), r => r.name == "Horsecoat_05");
        Assert.Equal(600, GameProgressData.Instance.GetCoins());
        Assert.True(GameProgressData.Instance.IsFirstRunMiniGame());
        Assert.False(GameObject.Find("UI Root").transform.Find("NextSceneBtn").gameObject.activeSelf);

        Pick("Horsecoat_03");
        Assert.False(GameProgressData.Instance.IsFirstRunMiniGame());
        Tap(GameObject.Find("UI Root/NextSceneBtn"));
        Wait(1f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheDressesAndCoinsOfAPageComeBackAfterARestartAndTooFewCoinsBuyNothing()
    {
        BuildP001();
        Pick("Dress_02");
        Pick("Dress_05");
        RestartApp();
        BuildP001(false);

        Assert.NotNull(Worn("princess", "dress_07"));
        // The first run's coat is put on once only.
        Assert.Null(Worn("princess", "Princess_coat_10"));
        Assert.Equal(ScrollItem.State.Selected, Item("Dress_05").CurState);
        Assert.Equal(ScrollItem.State.Normal, Item("Dress_02").CurState);
        Assert.Equal(ScrollItem.State.Costed, Item("Dress_06").CurState);
        Assert.Equal(700, GameProgressData.Instance.GetCoins());

        // With fewer coins than the price the low-coin tip shows, and nothing is bought or worn.
        GameProgressData.Instance.SaveCoins(99);
        Pick("Dress_06");
        Assert.NotNull(Object.FindObjectOfType<CoinTipDialog>());
        Assert.Equal(99, GameProgressData.Instance.GetCoins());
        Assert.False(GameProgressData.Instance.IsPurchasedByCoin("Dress_06"));
        Assert.Null(Worn("princess", "dress_10"));
        Assert.NotNull(Worn("princess", "dress_07"));
    }

    [Fact]
    public void ADressOrOutfitAndAHatOrHairComeBackAsWornAndACrownSitsOnItsHairstyle()
    {
        Start();
        PrincessRole princess = PrincessRole.Create("1001", new GameObject("Art"));
        princess.PutonDress("Dress", "Dress_04");
        princess.PutonDress("Crown", "hat_03");
        EngineLoop.Tick(0.02f);
        Transform head = princess.transform.Find("Bip001/Bip001 Spine1/Bip001 Head");
        Assert.Equal(0, head.Find("location_hair").childCount);

        RestartApp();
        princess = PrincessRole.Create("1001", new GameObject("Art"));
        EngineLoop.Tick(0.02f);
        head = princess.transform.Find("Bip001/Bip001 Spine1/Bip001 Head");
        Assert.NotNull(princess.transform.Find("dress_05"));
        Assert.Null(princess.transform.Find("princess_pants_10"));
        Assert.NotNull(princess.transform.Find("hat_03"));
        Assert.Equal(0, head.Find("location_hair").childCount);

        // Without the hat the hair is back; a crown sits on the node of the hairstyle worn.
        princess.TakeoffDress("Crown");
        princess.PutonDress("PrincessPants", "princess_pants_03");
        princess.PutonDress("Hair", "Hair_05");
        princess.PutonDress("Crown", "Crown_03");
        princess.PutonDress("Hair", "Hair_02");
        EngineLoop.Tick(0.02f);
        Assert.Null(princess.transform.Find("hat_03"));
        Assert.Equal("hair_02", head.Find("location_hair").GetChild(0).name);
        Assert.Equal(0, head.Find("location_crown/_05").childCount);
        Assert.Equal("crown_03", head.Find("location_crown/_02").GetChild(0).name);

        RestartApp();
        princess = PrincessRole.Create("1001", new GameObject("Art"));
        EngineLoop.Tick(0.02f);
        Assert.Null(princess.transform.Find("dress_05"));
        Assert.NotNull(princess.transform.Find("princess_pants_03"));
        Assert.Equal("crown_03", princess.transform.Find("Bip001/Bip001 Spine1/Bip001 Head/location_crown/_02").GetChild(0).name);
    }

    [Fact]
    public void EveryItemOfTheDressListsIsPutOnItsRoleWithItsEffect()
    {
        Start();
        GameObject art = new GameObject("Art");
        PrincessRole princess = PrincessRole.Create("1001", art);
        HorseRole horse = HorseRole.Create("horse", art);
        // What the game logs, to see that no part or effect of a dress is missing.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try
        {
            foreach (ScrollItemTemplate item in ScrollItemTemplate.Lis())
            {
                if (item.LockType == "PrincessDress") princess.PutonDress(item.Type, item.key, true);
                if (item.LockType == "HorseDress") horse.PutonDress(item.Type, item.key, true);
                EngineLoop.Tick(0.02f);
            }
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("no prefab", log.ToString());
    }
}
