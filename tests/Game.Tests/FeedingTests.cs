// Tests of the feeding page (P004).
using UnityEngine;
using Xunit;
using static GameScene;

public class FeedingTests
{
    // The feeding page's scene as P004Scene looks it up: the heart bar, the hidden Next button, the
    // food list's container at its side (its Types list and finger), the coins' mask and the hearts' origin;
    // the art away from the UI: the horse and the princess models with their page components, the
    // princess's food holders, and the grass and an apple with two pieces each.
    static P004Scene BuildFeeding(out GameObject horse)
    {
        GameObject root = Start();
        AddHeartBarAndNext(root);
        AddChild(root, "FlyCoinsMask", Vector3.zero);
        AddChild(root.transform.Find("Screen_Bottom").gameObject, "mHeartOrigin", Vector3.zero);
        GameObject container = AddChild(AddChild(root, "Side", new Vector3(450f, 200f, 0f)), "ScrollContainer", Vector3.zero);
        GameObject types = AddChild(container, "Types", Vector3.zero);
        types.AddComponent<UIPanel>();
        types.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        AddChild(container, "finger", Vector3.zero);

        GameObject art = new GameObject("Art");
        art.transform.position = new Vector3(100f, 0f, 0f);
        Camera.main.transform.position = new Vector3(100f, 1f, -10f);
        horse = WJUtils.InstantiatePrefab("Entities/Character/Prefab/horse", art);
        horse.name = "Horse";
        horse.AddComponent<P004Horse>();
        GameObject princess = WJUtils.InstantiatePrefab("Entities/Character/Prefab/princess", art);
        princess.name = "princess";
        princess.transform.localPosition = new Vector3(3f, 0f, 0f);
        GameObject foods = AddChild(art, "FoodContainer", Vector3.zero);
        foreach (string key in new[] { "Grass", "Apple_01" })
        {
            AddChild(princess, "FoodPos_" + key, new Vector3(0f, 1f, 0f));
            GameObject food = AddChild(foods, key, Vector3.zero);
            AddChild(food, "Piece_1", Vector3.zero);
            AddChild(food, "Piece_2", Vector3.zero);
            food.AddComponent<FoodControllor>().disappearOrMoveDuration = new[] { 0.3f, 0.6f };
        }
        princess.AddComponent<P004Princess>();

        GameObject page = new GameObject("P004");
        page.SetActive(false);
        P004Scene scene = page.AddComponent<P004Scene>();
        scene.ScrollItemPrefabpath = "UI/P004/FoodItem";
        scene.ItemSpace = 120f;
        scene.ItemDragValue = new Vector2(60f, 60f);
        scene.mTargetFingerPosObj = horse;
        page.SetActive(true);
        Wait(5f);
        return scene;
    }

    static GameObject Icon(string key)
    {
        foreach (ScrollItem item in Object.FindObjectsOfType<ScrollItem>())
        {
            if (item.key == key) return item.mIcon.gameObject;
        }
        return null;
    }

    // The food's icon is pulled out of the list sideways, then taken to the screen point and dropped.
    static void Feed(string key, Vector2 to)
    {
        Vector2 from = ScreenPoint(Icon(key));
        Touch(from, TouchPhase.Began);
        for (int i = 0; i <= 10; i++) Touch(from + new Vector2(-100f, 0f) + (to - from - new Vector2(-100f, 0f)) * (i / 10f), TouchPhase.Moved);
        Touch(to, TouchPhase.Ended);
        Wait(4f);
    }

    [Fact]
    public void FoodsDroppedOnTheHorseAreEatenBoughtWithCoinsWhenTheyRunOutAndFillTheHeartsForNext()
    {
        GameObject horse;
        BuildFeeding(out horse);
        UIProgressBar hearts = GameObject.Find("HeartProgressBar").GetComponent<UIProgressBar>();
        Vector2 onHorse = Camera.main.WorldToScreenPoint(horse.transform.position + new Vector3(-0.5f, 1.6f, 0.5f));
        ScrollItem apple = Icon("Apple_01").GetComponentInParent<ScrollItem>();
        Assert.Equal(ScrollItem.State.Costed, apple.CurState);

        // Dropped beside the horse, the grass is not eaten.
        Feed("Grass", new Vector2(100f, 100f));
        Assert.Equal(0f, hearts.value);

        // An apple is bought for 10 coins, then eaten: two hearts of an eighth each.
        Tap(Icon("Apple_01"));
        Wait(1.5f);
        Assert.Equal(790, GameProgressData.Instance.GetCoins());
        Assert.Equal(1, GameProgressData.Instance.GetFood("Apple_01"));
        Assert.Equal(ScrollItem.State.Normal, apple.CurState);
        Feed("Apple_01", onHorse);
        Assert.Equal(0, GameProgressData.Instance.GetFood("Apple_01"));
        Assert.Equal(ScrollItem.State.Costed, apple.CurState);
        Assert.Equal(0.25f, hearts.value, 3);

        // Grass never runs out; five more fill the bar, and Next goes on to the stable.
        GameObject next = GameObject.Find("UI Root").transform.Find("NextSceneBtn").gameObject;
        for (int i = 0; i < 5; i++)
        {
            Assert.False(next.activeSelf);
            Feed("Grass", onHorse);
        }
        Assert.Equal(1f, hearts.value);
        Assert.True(next.activeSelf);
        Tap(next);
        Wait(1f);
        Assert.Equal("P008", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AFoodThatCostsMoreThanTheCoinsLeftIsNotBoughtAndTheLowCoinTipShows()
    {
        GameObject horse;
        BuildFeeding(out horse);
        GameProgressData.Instance.ChangeCoins(-795);

        Tap(Icon("Apple_01"));
        Wait(1.5f);
        Assert.NotNull(Object.FindObjectOfType<CoinTipDialog>());
        Assert.Equal(5, GameProgressData.Instance.GetCoins());
        Assert.Equal(0, GameProgressData.Instance.GetFood("Apple_01"));
        Assert.Equal(ScrollItem.State.Costed, Icon("Apple_01").GetComponentInParent<ScrollItem>().CurState);
    }
}
