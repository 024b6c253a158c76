using UnityEngine;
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
            // The layer's fields are set before it wakes, as the scene holds them.
            GameObject page = AddChild(list, types[i], Vector3.zero);
            page.SetActive(false);
            GameObject items = AddChild(page, "ItemsList", Vector3.zero);
            items.AddComponent<UIPanel>();
            items.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
            ScrollLayer layer = page.AddComponent<ScrollLayer>();
            layer.ScrollItemPrefabPath = "UI/Utils/ScrollItem";
            layer.ScrollItemType = types[i];
            layer.ItemOffset = new Vector3(-550f, 0f, 0f);
            layer.ItemSpace = 110f;
            layer.ItemDragValue = new Vector2(60f, 60f);
            page.SetActive(true);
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
        AddBox(root, "NextSceneBtn", new Vector3(550f, 250f, 0f)).AddComponent<UIButton>().gameObject.SetActive(false);
        GameObject hearts = AddChild(root, "HeartProgressBar", new Vector3(0f, 300f, 0f));
        hearts.AddComponent<UIProgressBar>().value = 0f;
        AddChild(hearts, "Heart", Vector3.zero);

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
    }
}
