// Tests of the spa page (P003); its scene is also built by the stable's tests.
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;

public class SpaTests
{
    // The spa's scene as P003Scene looks it up: the heart bar, the hidden Next button, the gift
    // bubbles' panel and six trays, each with a progress bar and one tool (its Model, its
    // ColliderPos and the parts the page reaches); the art away from the UI: the horse model with its twig anchors, tips and a
    // flat skin mesh, the effects, the water's collider and the foam's root.
    internal static P003Scene BuildSpa(out GameObject horse)
    {
        GameObject root = Start();
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        AddHeartBarAndNext(root);
        AddChild(root, "GiftBubblePanel", Vector3.zero).AddComponent<UIPanel>();

        GameObject art = new GameObject("Art");
        art.transform.position = new Vector3(100f, 0f, 0f);
        Camera.main.transform.position = new Vector3(100f, 1f, -10f);
        new GameObject("BackGround");
        horse = WJUtils.InstantiatePrefab("Entities/Character/Prefab/horse", art);
        horse.name = "Horse";
        for (int i = 0; i < 4; i++) AddChild(horse, "LeftTreePos_" + i, new Vector3(-2.5f, 2.5f * i - 2.5f, 0f));
        for (int i = 0; i < 3; i++) AddChild(horse, "RightTreePos_" + i, new Vector3(2.5f, 2.5f * i - 2.5f, 0f));
        AddChild(horse, "P003_tips", Vector3.zero);
        horse.transform.Find("Horse").GetComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh
        {
            vertices = new[] { new Vector3(-3f, 0f, 0f), new Vector3(3f, 0f, 0f), new Vector3(-3f, 3f, 0f), new Vector3(3f, 3f, 0f) },
            uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) },
            triangles = new[] { 0, 2, 1, 1, 2, 3 },
        };
        GameObject effects = AddChild(art, "ParticleContainer", Vector3.zero);
        foreach (string name in new[] { "finish", "dust", "fog" }) AddChild(effects, name, Vector3.zero).AddComponent<ParticleSystem>();
        AddChild(art, "ReferWaterPos", new Vector3(0f, 1.5f, 0f));
        GameObject water = AddChild(art, "WaterCollider", new Vector3(0f, -50f, 0f));
        water.AddComponent<SphereCollider>().radius = 0.1f;
        water.AddComponent<Rigidbody>().useGravity = false;
        AddChild(art, "BubbleRoot", Vector3.zero);

        for (int i = 0; i < 6; i++)
        {
            GameObject tray = AddChild(root, "TrayContainer_" + i, new Vector3(0f, -250f, 0f));
            GameObject tool = AddBox(AddChild(tray, "ControlRoot", Vector3.zero), "Tool", Vector3.zero);
            AddChild(AddChild(tool, "Model", Vector3.zero), "Mesh", Vector3.zero);
            AddChild(tool, "ColliderPos", Vector3.zero);
            GameObject bg = AddChild(tray, "BgRoot", Vector3.zero);
            AddChild(bg, "finger", new Vector3(100f, 0f, 0f));
            AddChild(bg, "ProgressBar", Vector3.zero).AddComponent<UIProgressBar>().value = 0f;
            if (i == 3) AddChild(tool, "water", Vector3.zero).AddComponent<ParticleSystem>();
            if (i == 4) AddChild(tool, "blower", Vector3.zero).AddComponent<ParticleSystem>();
            if (i == 5)
            {
                tool.AddComponent<P003Perfume>();
                AddChild(tool, "perfume", Vector3.zero).AddComponent<Animation>();
                tool.transform.Find("perfume").gameObject.AddComponent<ParticleSystem>();
            }
            tray.AddComponent<TrayContainer>().mTargetFingerPosObj = horse;
        }

        P003Scene page = new GameObject("P003").AddComponent<P003Scene>();
        page.AreaRate = new Vector2(0.5f, 1f);
        page.BubbleMinScale = 2.5f;
        page.BubbleMaxScale = 3.5f;
        Wait(0.5f);
        return page;
    }

    internal static GameObject Tool(int tray)
    {
        return GameObject.Find("UI Root").transform.Find("TrayContainer_" + tray + "/ControlRoot/Tool").gameObject;
    }

    internal static Vector2 OnScreen(Vector3 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }

    // The held tool (or key) is brought over the point and, once it has caught up with the finger,
    // moved a pixel there, so the page looks along its ColliderPos at the point.
    internal static void Aim(Vector2 screen)
    {
        Touch(screen, TouchPhase.Moved);
        Wait(0.4f);
        Touch(screen + new Vector2(1f, 1f), TouchPhase.Moved);
    }

    static Vector3 OnSkin(GameObject horse, float x, float y)
    {
        return horse.transform.Find("Horse").TransformPoint(new Vector3(x, y, 0f));
    }

    static void Release(GameObject tool)
    {
        Touch(ScreenPoint(tool), TouchPhase.Ended);
        Wait(2f);
    }

    [Fact]
    public void TheHorseIsWashedStageByStageUntilTheHeartsShowNextWhichGoesToFeeding()
    {
        GameObject horse;
        P003Scene page = BuildSpa(out horse);
        UIProgressBar hearts = GameObject.Find("HeartProgressBar").GetComponent<UIProgressBar>();
        Wait(3f);
        Assert.Null(Object.FindObjectOfType<SceneLockPanel>());

        // Twigs: the left ones first; then the horse turns and the brush goes home, and the right ones.
        GameObject brush = Tool(0);
        Assert.True(brush.GetComponent<Collider>().enabled);
        Assert.Equal(6, Object.FindObjectsOfType<P003TreeBranch>().Length);
        for (int i = 0; i < 12 && Object.FindObjectsOfType<P003TreeBranch>().Any(b => b.GetComponent<Collider>().enabled); i++)
        {
            P003TreeBranch twig = Object.FindObjectsOfType<P003TreeBranch>().Where(b => b.GetComponent<Collider>().enabled)
                .OrderBy(b => b.IsLeftTreeBranch ? 0 : 1).First();
            Touch(ScreenPoint(brush), TouchPhase.Began);
            Aim(OnScreen(twig.transform.position));
            Touch(ScreenPoint(brush), TouchPhase.Ended);
            Wait(2f);
        }
        Wait(2f);
        Assert.Equal(0.17f, hearts.value, 3);
        Assert.Equal(1f, brush.transform.parent.parent.GetComponentInChildren<UIProgressBar>().value);

        // Dust: rubbed off the skin's texture, with a turn of the horse half way.
        GameObject sponge = Tool(1);
        for (int pass = 0; pass < 8 && hearts.value < 0.3f; pass++)
        {
            Touch(ScreenPoint(sponge), TouchPhase.Began);
            for (int k = 0; k <= 12; k++) Aim(OnScreen(OnSkin(horse, -2.7f + 0.45f * k, k % 2 == 0 ? 1f : 2f)));
            Release(sponge);
        }
        Assert.Equal(0.34f, hearts.value, 3);
        Assert.Equal(1f, sponge.transform.parent.parent.GetComponentInChildren<UIProgressBar>().value);
        Wait(2f);

        // Foam: the gun puts blobs where it meets the skin, until there is enough of them.
        GameObject gun = Tool(2);
        Touch(ScreenPoint(gun), TouchPhase.Began);
        for (int k = 0; k < 36 && hearts.value < 0.5f; k++) Aim(OnScreen(OnSkin(horse, -2.75f + 0.5f * (k % 12), 1.05f + 0.45f * (k / 12))));
        Release(gun);
        Assert.Equal(0.51f, hearts.value, 3);
        Assert.True(GameObject.Find("BubbleRoot").transform.childCount > 20);
        Wait(2f);

        // Water: the shower washes each blob away.
        GameObject shower = Tool(3);
        Transform foam = GameObject.Find("BubbleRoot").transform;
        Touch(ScreenPoint(shower), TouchPhase.Began);
        for (int k = 0; k < 100 && foam.childCount > 0; k++) Aim(OnScreen(foam.GetChild(0).position));
        Aim(OnScreen(OnSkin(horse, 0f, 1f)));
        Release(shower);
        Assert.Equal(0.68f, hearts.value, 3);
        Wait(2f);

        // Wipe: the blower dries the skin move by move.
        GameObject blower = Tool(4);
        Touch(ScreenPoint(blower), TouchPhase.Began);
        for (int k = 0; k < 200; k++) Touch(ScreenPoint(blower) + new Vector2(k % 2 == 0 ? 30f : -30f, 30f), TouchPhase.Moved);
        Release(blower);
        Assert.Equal(0.85f, hearts.value, 3);
        Wait(2f);

        // Perfume: sprayed on the horse for two seconds; the last heart fills the bar and Next shows.
        GameObject perfume = Tool(5);
        Touch(ScreenPoint(perfume), TouchPhase.Began);
        Aim(OnScreen(horse.transform.position + new Vector3(0f, 2f, 0f)));
        Wait(2.5f);
        Release(perfume);
        Assert.Equal(1f, hearts.value, 3);
        GameObject next = GameObject.Find("UI Root").transform.Find("NextSceneBtn").gameObject;
        Assert.True(next.activeSelf);

        Tap(next);
        Assert.True(LoadingScene.IsLoading);
        Wait(1f);
        Assert.Equal("P004", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AGiftBubblePaysOnceWhenTouchedFliesToGobackAndIsUsedAgain()
    {
        BuildSpa(out _);
        GameObject panel = GameObject.Find("GiftBubblePanel");
        int paid = 0;
        P003GigtBubble bubble = P003GigtBubble.CreatGigtBubble("Icon_Gold", 5, true, () => paid += 5, panel);
        Assert.Equal("5", bubble.GetComponentInChildren<UILabel>().text);
        Wait(1f);

        GameObject back = bubble.transform.Find("BubbleBack").gameObject;
        Tap(back);
        Tap(back);
        Assert.Equal(5, paid);
        Wait(1.5f);
        Assert.True((GameObject.Find("Goback").transform.position - bubble.transform.position).magnitude < 0.01f);
        Assert.Same(bubble, P003GigtBubble.BubbleQueue.Peek());

        // Used again, empty: it drifts up, pays nothing when touched and goes back to the pool at once.
        Assert.Same(bubble, P003GigtBubble.CreatGigtBubble(string.Empty, 0, false));
        Assert.Equal(string.Empty, bubble.GetComponentInChildren<UILabel>().text);
        Wait(1f);
        Assert.True(bubble.transform.localPosition.y > 0f);
        Tap(back);
        Assert.Equal(5, paid);
        Assert.Same(bubble, P003GigtBubble.BubbleQueue.Peek());
    }
}
