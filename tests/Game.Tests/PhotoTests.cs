using System.Linq;
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>
/// The photo studio (P005) in the scene objects it looks up: under "UI Root" the shutter button
/// (UICamera), the lock and list buttons, the list of poses, backgrounds and effects with a tab and a
/// page for each, and the shake tip; under "Art" the gyroscope's object, the pivot with the camera
/// (the main one, which also takes touches) and its device picture, the sky, the shadow, and the
/// role root with the horse and the princess models, each under a touchable root.
/// </summary>
public class PhotoTests
{
    static readonly string[] Types = { "PrincessAni", "HorseAni", "PhotoPlace", "PhotoParticle" };

    class Scene
    {
        public P005Scene Page;
        public GameObject Root, Lock, Horse, Sky, CamPlane;
        public ScrollContainer List;
        public Animator Princess;
    }

    static Scene Build()
    {
        Scene scene = new Scene();
        scene.Root = Start();
        Object.DestroyImmediate(GameObject.Find("Main Camera"));
        scene.Lock = AddBox(scene.Root, "Lock", new Vector3(-560f, 0f, 0f));
        scene.Lock.AddComponent<UISprite>();
        scene.Lock.AddComponent<UIButton>();
        AddBox(scene.Root, "ToggleBtn", new Vector3(560f, 300f, 0f)).AddComponent<UIButton>();
        AddBox(scene.Root, "UICamera", new Vector3(-560f, -200f, 0f)).AddComponent<UIButton>();
        AddChild(scene.Root, "P005Tip", Vector3.zero).AddComponent<Animator>();

        GameObject list = AddChild(scene.Root, "PhotoScrollContainer", new Vector3(520f, 0f, 0f));
        GameObject tabs = AddChild(list, "Types", Vector3.zero);
        for (int i = 0; i < Types.Length; i++)
        {
            GameObject page = AddScrollLayer(list, Types[i], UIScrollView.Movement.Vertical,
                new Vector3(0f, 250f, 0f), 100f, new Vector2(60f, 60f));
            ScrollCheckBox tab = AddBox(tabs, "Tab_" + Types[i], new Vector3(-100f, 250f - 100f * i, 0f)).AddComponent<ScrollCheckBox>();
            tab.ScrollItemKey = Types[i];
            tab.TargetPage = page;
        }
        AddChild(list, "FlyCoinsMask", Vector3.zero);
        AddChild(list, "SwitchCamera", Vector3.zero).SetActive(false);
        scene.List = list.AddComponent<ScrollContainer>();

        GameObject art = new GameObject("Art");
        AddChild(art, "GyroController", Vector3.zero).AddComponent<GyroController>();
        GameObject cam = AddChild(AddChild(art, "Pivot", Vector3.zero), "Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().depth = -1f;
        cam.AddComponent<UICamera>();
        scene.CamPlane = AddChild(AddChild(cam, "CamRoot", Vector3.zero), "CamPlane", Vector3.zero);
        scene.CamPlane.AddComponent<MeshRenderer>();
        scene.CamPlane.AddComponent<CamDeviceController>();
        scene.Sky = AddChild(art, "P005_Sky", new Vector3(0f, 0f, 50f));
        scene.Sky.AddComponent<MeshRenderer>();
        AddChild(art, "Shadow", Vector3.zero);
        GameObject roles = AddChild(art, "RoleRoot", new Vector3(0f, 0f, 6f));
        scene.Horse = AddRole(roles, "HorseRoot", "horse", -1f);
        scene.Princess = AddRole(roles, "PrincessRoot", "princess", 1f).GetComponentInChildren<Animator>();

        scene.Page = new GameObject("P005Scene").AddComponent<P005Scene>();
        scene.Lock.GetComponent<UIButton>().onClick.Add(new EventDelegate(scene.Page, "OnClickLock"));
        return scene;
    }

    static GameObject AddRole(GameObject roles, string name, string model, float x)
    {
        GameObject root = AddChild(roles, name, new Vector3(x, 0f, 0f));
        root.AddComponent<BoxCollider>().size = new Vector3(1.5f, 3f, 1.5f);
        root.AddComponent<XMNGUIEventDelegate>();
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Entities/Character/Prefab/" + model));
        go.transform.parent = root.transform;
        go.transform.localPosition = Vector3.zero;
        return root;
    }

    static void TapItem(Scene scene, string key)
    {
        ScrollItem item = scene.List.GetComponentsInChildren<ScrollItem>().First(i => i.Template.key == key);
        Tap(item.mIcon.gameObject);
        Wait(0.5f);
    }

    static Vector2 OnScreen(GameObject go)
    {
        return Camera.main.WorldToScreenPoint(go.transform.position);
    }

    [Fact]
    public void ABoughtStudioPosesTheRolesChangesBackgroundsAndEffectsAndTurnsAndScalesARole()
    {
        Scene scene = Build();
        NativePlatform.MarkOwned(StoreTemplate.Tem("TakePhotos").IapId);
        Wait(2.5f);
        Assert.True(GameObject.Find("P005Tip").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ShakeTip"));
        Assert.Null(Object.FindObjectOfType<SceneLockPanel>());
        // The roles are in view, so the arrow that would point at them is hidden.
        Assert.Equal(0f, Object.FindObjectOfType<Pointer>().GetComponent<UISprite>().alpha);

        // A pose is played and played no more when it is tapped again.
        TapItem(scene, "PrincessAni_02");
        Assert.Equal(2, scene.Princess.GetInteger("ClickAni"));
        TapItem(scene, "PrincessAni_02");
        Assert.Equal(0, scene.Princess.GetInteger("ClickAni"));

        // A sky behind the roles, or the camera's own picture (none here) in place of the sky.
        Tap(GameObject.Find("Tab_PhotoPlace"));
        TapItem(scene, "PhotoPlace_03");
        Assert.True(scene.Sky.activeSelf);
        Assert.Equal(new Vector3(0f, 0f, 500f), scene.CamPlane.transform.localPosition);
        TapItem(scene, "PhotoPlace_01");
        Assert.False(scene.Sky.activeSelf);
        Assert.Equal(Vector3.zero, scene.CamPlane.transform.localPosition);
        Assert.True(GameObject.Find("SwitchCamera").activeSelf);

        // A sky that costs coins is paid for and chosen by the same tap.
        int coins = GameProgressData.Instance.GetCoins();
        TapItem(scene, "PhotoPlace_05");
        Assert.Equal(coins - 100, GameProgressData.Instance.GetCoins());
        Assert.True(scene.Sky.activeSelf);

        // An effect is made once, stopped when tapped again, and made to play again from the same copy.
        Tap(GameObject.Find("Tab_PhotoParticle"));
        TapItem(scene, "PhotoParticle_02");
        ParticleSystem effect = GameObject.Find("Art").GetComponentInChildren<ParticleSystem>();
        Assert.True(effect.isPlaying);
        TapItem(scene, "PhotoParticle_02");
        Assert.False(effect.gameObject.activeSelf);
        TapItem(scene, "PhotoParticle_02");
        Assert.True(effect.gameObject.activeSelf && effect.isPlaying);

        // A finger drawn sideways over the horse turns it; two fingers spread scale it.
        Transform horse = scene.Horse.transform.GetChild(0);
        Vector2 at = OnScreen(scene.Horse);
        Touch(at, TouchPhase.Began);
        for (int i = 1; i <= 5; i++) Touch(at - new Vector2(10f * i, 0f), TouchPhase.Moved);
        Assert.Equal(10f, horse.localEulerAngles.y, 1);
        EngineLoop.SetTouch(1, at + new Vector2(100f, 0f), TouchPhase.Began);
        Touch(at - new Vector2(50f, 0f), TouchPhase.Stationary);
        EngineLoop.SetTouch(1, at + new Vector2(100f + 128f, 0f), TouchPhase.Moved);
        Touch(at - new Vector2(50f, 0f), TouchPhase.Stationary);
        Assert.Equal(1.1f, scene.Horse.transform.localScale.x, 3);
        EngineLoop.SetTouch(1, at + new Vector2(228f, 0f), TouchPhase.Ended);
        Touch(at - new Vector2(50f, 0f), TouchPhase.Ended);
    }

    [Fact]
    public void AnUnboughtStudioIsLockedUntilItsProductIsBoughtInItsStore()
    {
        Scene scene = Build();
        GameObject shutter = scene.Root.transform.Find("UICamera").gameObject;
        Wait(2.5f);
        Assert.NotNull(Object.FindObjectOfType<SceneLockPanel>());
        Assert.False(shutter.activeSelf);
        Assert.False(scene.Lock.activeSelf);

        // The lock's store is refused while unpaid; paid, the lock lifts.
        GameObject store = Object.FindObjectOfType<Store>().gameObject;
        Tap(store.transform.Find("TakePhotos").gameObject);
        Wait(1.5f);
        Assert.NotNull(Object.FindObjectOfType<SceneLockPanel>());
        NativePlatform.PayNextPurchase();
        Tap(store.transform.Find("TakePhotos").gameObject);
        Tap(store.transform.Find("Close").gameObject);
        Wait(1.5f);
        Assert.Null(Object.FindObjectOfType<SceneLockPanel>());
        Assert.True(shutter.activeSelf && scene.Lock.activeSelf);

        // The lock button frees the roles from the camera's view, and holds them again.
        Assert.Equal("Lock_Game", scene.Lock.GetComponent<UIButton>().normalSprite);
        Tap(scene.Lock);
        Assert.Equal("Lock_Open", scene.Lock.GetComponent<UIButton>().normalSprite);
    }
}
