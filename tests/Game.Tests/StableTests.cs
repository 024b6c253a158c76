// Tests of the stable cleaning page (P008).
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;
using static SpaTests;

public class StableTests
{
    static Material Blank()
    {
        return new Material((Shader)null);
    }

    // The stable's scene as P008Scene looks it up: the heart bar, the hidden Next button, the coins'
    // mask and six trays from the right (a tool each for dust, foam and water; the carpets' and the
    // wallpapers' lists); the art away from the UI: the horse model, the camera that moves from
    // point to point, the door and its padlock's place, the floor (standing up before the camera
    // here), the wall, the foam's root, the water's collider and the horse's ways out and in.
    static P008Scene BuildStable(out GameObject horse)
    {
        GameObject root = Start();
        NativePlatform.MarkOwned(StoreTemplate.Tem("CleanHouse").IapId);
        AddHeartBarAndNext(root);
        AddChild(root, "FlyCoinsMask", Vector3.zero);

        GameObject art = new GameObject("Art");
        art.transform.position = new Vector3(100f, 0f, 0f);
        GameObject cam = Camera.main.gameObject;
        cam.transform.position = new Vector3(100f, 1f, -10f);
        cam.GetComponent<Camera>().depth = -1f;
        cam.AddComponent<UICamera>();
        cam.AddComponent<Animator>();
        cam.AddComponent<P008Camera>();
        horse = WJUtils.InstantiatePrefab("Entities/Character/Prefab/horse", art);
        horse.name = "Horse";
        horse.transform.localPosition = new Vector3(-3f, 0f, 2f);
        AddChild(art, "P008_03", Vector3.zero).AddComponent<Animator>();
        AddChild(art, "P008_04", Vector3.zero);
        AddChild(AddChild(art, "LockPos", new Vector3(0f, 1f, 0f)), "KeyContainerPos", new Vector3(0f, 0f, -3f));
        new GameObject("KeysParent");
        AddChild(art, "KeyShakeParent", new Vector3(0f, 1f, 0f));
        GameObject floor = AddChild(art, "Floor", new Vector3(0f, 1f, 6f));
        floor.AddComponent<MeshRenderer>().sharedMaterial = Blank();
        floor.AddComponent<BoxCollider>().size = new Vector3(10f, 6f, 0.2f);
        AddChild(floor, "Floorpos2", Vector3.zero);
        AddChild(art, "P008_01", Vector3.zero).AddComponent<MeshRenderer>().sharedMaterials = new[] { Blank(), Blank(), Blank(), Blank(), Blank() };
        AddChild(art, "BubbleRoot", Vector3.zero);
        GameObject water = AddChild(art, "WaterCollider", new Vector3(0f, -50f, 0f));
        water.AddComponent<SphereCollider>().radius = 0.1f;
        water.AddComponent<Rigidbody>().useGravity = false;
        AddChild(art, "DragObjectCollider", Vector3.zero);
        AddChild(AddChild(art, "ParticleContainer", Vector3.zero), "bubble_01", Vector3.zero).AddComponent<ParticleSystem>();
        // A way's curve runs from its first point to its last; the ending runs the way in backwards.
        GameObject wayOut = AddChild(art, "WayOut", Vector3.zero);
        AddChild(wayOut, "Stall", new Vector3(-3f, 0f, 2f));
        AddChild(wayOut, "Yard", new Vector3(3f, 0f, 8f));
        wayOut.AddComponent<WayLine>();
        GameObject wayIn = AddChild(art, "WayIn", Vector3.zero);
        AddChild(wayIn, "Stall", new Vector3(-3f, 0f, 2f));
        AddChild(wayIn, "Yard", new Vector3(3f, 0f, 8f));
        wayIn.AddComponent<WayLine>();

        string[] lists = { null, null, null, null, "Carpet", "WallPaper" };
        for (int i = 0; i < 6; i++)
        {
            GameObject tray = AddChild(root, "TrayContainer_" + i, new Vector3(0f, -250f, 0f));
            GameObject tools = AddChild(tray, "ControlRoot", Vector3.zero);
            AddChild(AddChild(tray, "BgRoot", Vector3.zero), "finger", Vector3.zero).AddComponent<Animator>();
            if (i >= 1 && i <= 3)
            {
                GameObject tool = AddBox(tools, "Tool", Vector3.zero);
                AddChild(tool, "Model", Vector3.zero);
                AddChild(tool, "ColliderPos", Vector3.zero);
                AddChild(tool, i == 3 ? "water" : "dust", Vector3.zero).AddComponent<ParticleSystem>();
                AddChild(tool, "sprinkler_02", Vector3.zero).AddComponent<Animator>();
            }
            if (lists[i] != null)
            {
                AddScrollLayer(tray, lists[i], UIScrollView.Movement.Horizontal, new Vector3(-400f, 0f, 0f), 120f, Vector2.zero);
            }
            tray.AddComponent<P008TrayContainer>().mTargetFingerPosObj = horse;
        }

        P008Scene page = new GameObject("P008").AddComponent<P008Scene>();
        page.BubbleMinScale = 5f;
        page.BubbleMaxScale = 6f;
        Wait(5f);
        return page;
    }

    static void Release(GameObject tool)
    {
        Touch(ScreenPoint(tool), TouchPhase.Ended);
        Wait(3f);
    }

    static GameObject Item(string key)
    {
        foreach (ScrollItem item in Object.FindObjectsOfType<ScrollItem>())
        {
            if (item.key == key) return item.mIcon.gameObject;
        }
        return null;
    }

    [Fact]
    public void TheRightKeyOpensTheStableWhichIsCleanedAndDecoratedUntilTheHorseRunsBackIn()
    {
        GameObject horse;
        BuildStable(out horse);
        UIProgressBar hearts = GameObject.Find("HeartProgressBar").GetComponent<UIProgressBar>();
        GameObject next = GameObject.Find("UI Root").transform.Find("NextSceneBtn").gameObject;
        Vector3 floor = GameObject.Find("Floor").transform.position;
        Assert.Null(Object.FindObjectOfType<SceneLockPanel>());

        // The key of the padlock's number is taken to the padlock: it opens, the horse walks out.
        Transform padlock = GameObject.Find("LockPos").transform.GetChild(1);
        GameObject key = GameObject.Find("KeysParent").transform.Find("key_0" + padlock.name.Substring(6)).gameObject;
        Touch(OnScreen(key.transform.position), TouchPhase.Began);
        Wait(1f);
        Aim(OnScreen(padlock.position));
        Touch(OnScreen(padlock.position), TouchPhase.Ended);
        Wait(8f);
        Assert.Equal(0.17f, hearts.value, 3);
        Assert.True(padlock.position.y < -0.5f);
        Assert.True((horse.transform.position - new Vector3(103f, 0f, 8f)).magnitude < 0.1f);

        // Dust: swept off the floor move by move.
        GameObject broom = Tool(1);
        Touch(ScreenPoint(broom), TouchPhase.Began);
        Aim(OnScreen(floor));
        for (int k = 0; k < 200; k++) Touch(OnScreen(floor) + new Vector2(k % 2 == 0 ? 2f : -2f, 0f), TouchPhase.Moved);
        Release(broom);
        Assert.Equal(0.34f, hearts.value, 3);

        // Foam: one blob wherever the brush meets the floor, until there is enough of them.
        GameObject brush = Tool(2);
        Touch(ScreenPoint(brush), TouchPhase.Began);
        for (int k = 0; k < 45 && hearts.value < 0.5f; k++) Aim(OnScreen(floor + new Vector3(-4f + k % 9, -2f + k / 9, -0.1f)));
        Release(brush);
        Assert.Equal(0.51f, hearts.value, 3);

        // Water: the sprinkler washes each blob away.
        GameObject sprinkler = Tool(3);
        Transform foam = GameObject.Find("BubbleRoot").transform;
        Touch(ScreenPoint(sprinkler), TouchPhase.Began);
        for (int k = 0; k < 100 && foam.childCount > 0; k++) Aim(OnScreen(foam.GetChild(0).position));
        Aim(OnScreen(floor));
        Release(sprinkler);
        Assert.Equal(0.68f, hearts.value, 3);

        // A carpet bought for 100 coins, then a wallpaper, each confirmed with Next; then the horse
        // runs back in.
        Tap(Item("Carpet_05"));
        Assert.Equal(700, GameProgressData.Instance.GetCoins());
        Assert.True(GameProgressData.Instance.IsPurchasedByCoin("Carpet_05"));
        Assert.Equal("Carpet_05", GameProgressData.Instance.QueryDress("[select_role_key]", "Carpet"));
        Assert.True(next.activeSelf);
        Tap(next);
        Wait(3f);
        Assert.Equal(0.85f, hearts.value, 3);
        Assert.False(next.activeSelf);
        Tap(Item("WallPaper_02"));
        Assert.Equal("WallPaper_02", GameProgressData.Instance.QueryDress("[select_role_key]", "WallPaper"));
        Tap(next);
        Wait(5f);
        Assert.Equal(1f, hearts.value, 3);
        Assert.True(next.activeSelf);
        Assert.True((horse.transform.position - new Vector3(97f, 0f, 2f)).magnitude < 0.1f);
        Assert.NotNull(horse.GetComponent<NGUIEventDelegate>());

        Tap(next);
        Wait(1f);
        Assert.Equal("P006", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AWrongKeyRattlesAndIsLostWhileTheOthersComeBackAndTheDoorStaysLocked()
    {
        GameObject horse;
        BuildStable(out horse);
        Transform padlock = GameObject.Find("LockPos").transform.GetChild(1);
        P008KeysContainer ring = Object.FindObjectOfType<P008KeysContainer>();
        GameObject key = ring.mKeys.Find(k => !k.name.Contains(padlock.name.Substring(6))).gameObject;
        Touch(OnScreen(key.transform.position), TouchPhase.Began);
        Wait(1f);
        Aim(OnScreen(padlock.position));
        Touch(OnScreen(padlock.position), TouchPhase.Ended);
        Wait(4f);

        Assert.False(key.activeSelf);
        Assert.Equal(0, GameObject.Find("KeyShakeParent").transform.childCount);
        Assert.Equal(5, ring.mKeys.Count);
        Assert.True((ring.mKeys[0].transform.position - ring.transform.position).magnitude < 1f);
        Assert.Equal(new Vector3(100f, 1f, 0f), padlock.position);
        Assert.Equal(0f, GameObject.Find("HeartProgressBar").GetComponent<UIProgressBar>().value);
        Assert.True((horse.transform.position - new Vector3(97f, 0f, 2f)).magnitude < 0.1f);
    }
}
