// Tests of the map (MainScene); its scene is also built by the sign-in, survey, rank and bonus
// tests.
using System;
using System.Linq;
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameScene;

public class MapTests
{
    const int ArtLayer = 8;

    /// <summary>
    /// The map's scene objects that MainScene looks up by name (the "Art" world on its own layer,
    /// seen and touched through the main camera alone, and the UI's rank button), then the page; in
    /// a fresh app or in the app as it is. A run after the first has the map's first-run flag
    /// cleared, as the first run leaves it.
    /// </summary>
    internal static GameObject StartMap(bool firstRun, bool freshApp = true)
    {
        GameObject uiRoot = freshApp ? Start() : BuildScene();
        if (freshApp)
        {
            // A new app has no race result in memory.
            Singleton<GameProgressData>.Instance.g_RaceBonusPoints = 0;
        }
        if (!firstRun)
        {
            Singleton<GameProgressData>.Instance.DisenableFirstRunMainScene();
        }
        AddBox(uiRoot, "RankBtn", new Vector3(560f, 0f, 0f)).AddComponent<UIButton>();
        Camera.main.gameObject.AddComponent<UICamera>();
        Camera.main.depth = -1f;
        Camera.main.cullingMask = 1 << ArtLayer;
        UICamera.mainCamera.cullingMask = ~(1 << ArtLayer);

        GameObject art = new GameObject("Art");
        GameObject scroll = AddChild(art, "XMScrollView", Vector3.zero);
        GameObject grid = AddChild(scroll, "lsv__Grid", Vector3.zero);
        scroll.AddComponent<XMScrollview>();
        GameObject buildings = AddChild(grid, "BuildingRoot", Vector3.zero);
        for (int i = 1; i <= 8; i++)
        {
            // Once the map has slid in, the buildings stand in a row before the camera.
            GameObject building = AddChild(buildings, "00" + i, new Vector3(-17f + 2f * (i - 4.5f), 1f, 0f));
            building.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1f);
            building.AddComponent<Spine.Unity.SkeletonAnimation>();
            building.AddComponent<XMNGUIEventDelegate>();
            AddChild(building, "SceneLabelName", Vector3.zero).AddComponent<MeshRenderer>();
            if (i == 3 || i == 5 || i == 8)
            {
                AddChild(building, "LockPanel", Vector3.zero);
            }
        }
        foreach (string name in new[] { "Main_BackGround_EventMask", "Mini_Finger", "Main_BackGround_MiniMask", "Race_Finger", "Main_BackGround_RaceMask" })
        {
            AddChild(art, name, Vector3.zero).SetActive(false);
        }
        GameObject package = AddChild(art, "CoinsPackage", new Vector3(-60f, 3.8f, 15f));
        package.AddComponent<BoxCollider>();
        package.AddComponent<XMNGUIEventDelegate>();
        package.AddComponent<SplineMotion>().speed = 2f;
        package.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject path = AddChild(art, "CoinsPackagePath_" + i, Vector3.zero);
            Spline spline = path.AddComponent<Spline>();
            foreach (float x in new[] { -12f, 0f, 12f })
            {
                spline.splineNodesArray.Add(AddChild(path, "Node", new Vector3(x, 3f + i, 5f)).AddComponent<SplineNode>());
            }
            spline.UpdateSpline();
        }
        foreach (string name in new[] { "princess", "Horse" })
        {
            GameObject role = AddChild(art, name, new Vector3(0f, -2f, 0f));
            role.AddComponent<BoxCollider>();
            role.AddComponent<Animator>();
            role.AddComponent<XMNGUIEventDelegate>();
        }

        foreach (Transform part in art.GetComponentsInChildren<Transform>(true))
        {
            part.gameObject.layer = ArtLayer;
        }

        new GameObject("MainScene").AddComponent<MainScene>();
        return art;
    }

    /// <summary>The page starts, finishes loading and slides the map in.</summary>
    internal static void WaitForSlide()
    {
        Wait(3.5f);
    }

    internal static void TapInWorld(GameObject go)
    {
        Vector2 point = Camera.main.WorldToScreenPoint(go.transform.position);
        Touch(point, TouchPhase.Began);
        Touch(point, TouchPhase.Ended);
    }

    internal static GameObject Building(GameObject art, int number)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(art, "00" + number);
    }

    [Fact]
    public void TheFirstMapSlidesInAsksTheSurveyAndLetsOnlyTheTutorialsBuildingOpenItsMiniGame()
    {
        GameObject art = StartMap(true);
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        WaitForSlide();

        Assert.False(WJUtils.FindGameObjectByNameInAllChildren(art, "Main_BackGround_EventMask").activeSelf);
        Assert.NotNull(GameObject.Find("GenderSurveyDialog(Clone)"));
        Assert.Null(GameObject.Find("SignIn"));
        Assert.True(WJUtils.FindGameObjectByNameInAllChildren(art, "Mini_Finger").activeSelf);
        Assert.Equal("4|0,5|0,6|0", Singleton<GameProgressData>.Instance.GetRaceBonusPointsState());

        // The spa is bought, so only the photo studio and the stable show their locks.
        Assert.Equal(new[] { false, true, true }, new[] { 3, 5, 8 }.Select(i => Building(art, i).transform.Find("LockPanel").gameObject.activeSelf));
        // The menu hides the coin counter while it is open.
        GameObject menu = GameObject.Find("GameMenu/but_menu");
        Tap(menu);
        Assert.False(PlayerCoins.Instance.gameObject.activeSelf);
        Tap(menu);
        Assert.True(PlayerCoins.Instance.gameObject.activeSelf);

        // Only the dress-up building answers during the tutorial; it opens its mini-game.
        TapInWorld(Building(art, 1));
        Wait(1f);
        Assert.NotNull(GameObject.Find("MainScene"));
        TapInWorld(Building(art, 2));
        Wait(1f);
        Assert.Equal("P002", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithAVideoReadyTheCoinsPackageFliesItsPathAndATapPaysItsCoinsAfterTheVideo()
    {
        // Past the tutorials, signed in today: nothing else comes up on the map.
        GameObject art = StartMap(false);
        Singleton<GameProgressData>.Instance.DisenableFirstRunMiniGame();
        Singleton<GameProgressData>.Instance.SetRaceNewbieTutorial(false);
        Singleton<GameProgressData>.Instance.SaveSignInfo(DateTime.Today.Year + "/" + DateTime.Today.Month + "/" + DateTime.Today.Day + "_1");
        UnityEngine.Object.FindObjectOfType<MainScene>().coinsPackageInterval = 1f;
        NativePlatform.LoadRewardVideo();
        WaitForSlide();

        // The package left the start of one of the three paths a second after loading.
        GameObject package = art.transform.Find("CoinsPackage").gameObject;
        Assert.True(package.activeSelf);
        Spline path = package.GetComponent<SplineMotion>().spline;
        Assert.StartsWith("CoinsPackagePath_", path.name);
        float ran = package.GetComponent<SplineMotion>().GetHaveRanLength();
        Assert.InRange(ran, 3f, 6f);
        Assert.True((package.transform.position - path.GetPositionOnSpline(ran / path.Length)).magnitude < 0.01f);

        int coins = Singleton<GameProgressData>.Instance.GetCoins();
        TapInWorld(package);
        Assert.False(package.activeSelf);
        Assert.Contains("PlayRewardVideo(CoinsGetFreeReward)", NativePlatform.Calls);
        Wait(0.5f);
        Assert.InRange(Singleton<GameProgressData>.Instance.GetCoins() - coins, 5, 30);
        Assert.Contains("UmengEvent(opengold)", NativePlatform.Calls);
    }
}
