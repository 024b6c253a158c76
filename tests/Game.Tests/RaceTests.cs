/*
 * Builds the race page's scene by hand and drives it with engine ticks, taps and simulated swipes,
 * checking steering, pause, finishing rank and payouts, the first-race tutorial, and the props and
 * obstacles on a single runner. Build creates every named object the page and the race manager
 * look up. The race manager's object and each runner stay inactive until all their children and
 * fields are set, so that in Unity their Awake runs against a finished hierarchy. SkipToStart must
 * follow Build before any race check, because it is what gets the runners moving. RunUntil and the
 * rank loop bound their waits by a tick count, so a stalled race fails the test instead of
 * hanging.
 */
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>
/// The race page (P007) in the scene objects it looks up: under "UI Root" the buttons, the mask,
/// the countdown, the progress bar, the coin count, the bonus bars, the opening's cover and Skip
/// and the tutorial's arrows; under "Art" the opening's camera and models, the race's camera, the
/// speed effect, and the race manager with its controller, its track and its three runners (each
/// a horse model with its magnet area and its look-ahead). The countdown's end is an animation
/// event, which the test raises as the clip would.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// Handles to the objects the race tests tap or inspect after Build returns.
    /// </summary>
    class Scene
    {
        public P007Scene Page;
        public RaceManager Race;
        /// <summary>
        /// Index 0 is the player; indices 1 and 2 are the rivals the rank test measures.
        /// </summary>
        public RunnerEntity[] Runners = new RunnerEntity[3];
        public CountdownAnimationReceiver Countdown;
        public UILabel Coins;
        public GameObject Pause;
    }

    /// <summary>
    /// Builds one runner under the given parent, inactive while it is assembled so RunnerEntity
    /// wakes with its horse, colliders and speed fields already in place.
    /// </summary>
    static RunnerEntity AddRunner(GameObject manager, int index)
    {
        GameObject runner = AddChild(manager, "Runner_" + index, Vector3.zero);
        runner.SetActive(false);
        // Loads the horse model from Resources; Instantiate returns Object, hence the cast.
        GameObject horse = (GameObject)Object.Instantiate(Resources.Load("Entities/Character/Prefab/horse"));
        horse.name = "Horse";
        horse.transform.parent = runner.transform;
        horse.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2f, 3f);
        AddChild(horse, "Particles", Vector3.zero);
        AddChild(horse, "SpecialNames", Vector3.up);
        GameObject magnet = AddChild(AddChild(horse, "Addition", Vector3.zero), "MagnetDistrict", Vector3.zero);
        // With a 6 unit radius the magnet area reaches a coin 3.7 units across in the next lane,
        // which the props test relies on.
        magnet.AddComponent<SphereCollider>().radius = 6f;
        magnet.AddComponent<MagnetDistrictCollider>().enabled = false;
        GameObject ahead = AddChild(runner, "IntelligenceCollider", Vector3.zero);
        BoxCollider look = ahead.AddComponent<BoxCollider>();
        // Centre 15 and depth 30 make the look-ahead cover the stretch from the runner to 30 units
        // in front of it.
        look.center = new Vector3(0f, 0f, 15f);
        look.size = new Vector3(1f, 2f, 30f);
        ahead.AddComponent<IntelligentModule>();
        // The true argument also collects colliders on inactive children, so every collider
        // becomes a trigger.
        foreach (Collider c in runner.GetComponentsInChildren<Collider>(true)) c.isTrigger = true;
        // Unity raises trigger events only when one side has a Rigidbody; gravity is off so the
        // runner stays on its spline height.
        runner.AddComponent<Rigidbody>().useGravity = false;
        RunnerEntity entity = runner.AddComponent<RunnerEntity>();
        entity.initCanTriggerCoin = entity.initCanTriggerProp = entity.initCanTriggerObstacle = true;
        entity.normalMaxSpeed = 200f;
        entity.quickPropSpeed = 280f;
        entity.slowSpeed = 50f;
        // Activation comes last, so Awake on the runner's components sees the finished setup.
        runner.SetActive(true);
        return entity;
    }

    /// <summary>
    /// The tutorial flag sets whether the race runs the first-race lesson.
    /// </summary>
    static Scene Build(bool tutorial)
    {
        GameObject root = Start();
        GameProgressData.Instance.SetRaceNewbieTutorial(tutorial);
        // The map's bonus pages: the first one is done.
        GameProgressData.Instance.SetRaceBonusPointsState("4|1,5|0,6|0");
        Scene scene = new Scene();
        scene.Pause = AddBox(root, "PauseBtn", new Vector3(-560f, 300f, 0f));
        scene.Pause.AddComponent<UISprite>();
        scene.Pause.AddComponent<UIButton>();
        AddBox(root, "CameraBtn", new Vector3(-440f, 300f, 0f)).AddComponent<UIButton>();
        AddChild(AddChild(root, "MaskPanel", Vector3.zero), "mask", Vector3.zero).AddComponent<UISprite>();
        // MaskPanel is added only after its mask child exists, so it finds that child when it
        // wakes.
        root.transform.Find("MaskPanel").gameObject.AddComponent<MaskPanel>();
        scene.Countdown = AddChild(root, "Countdown", Vector3.zero).AddComponent<CountdownAnimationReceiver>();
        scene.Countdown.gameObject.AddComponent<Animator>();
        GameObject bar = AddChild(root, "RaceProgressBar", new Vector3(0f, 320f, 0f));
        // The bar's end icon sits 600 units to the right of its root.
        AddChild(AddChild(bar, "IconRoot", Vector3.zero), "IconEndPos", new Vector3(600f, 0f, 0f));
        bar.AddComponent<RaceProgressBar>();
        scene.Coins = AddChild(root, "CoinsCount", Vector3.zero).AddComponent<UILabel>();
        GameObject bonus = AddChild(root, "BonusPanel", Vector3.zero);
        for (int i = 0; i < 3; i++)
        {
            GameObject bonusBar = AddChild(bonus, "BonusProgressBar_" + i, Vector3.zero);
            AddChild(bonusBar, "Icon", Vector3.zero).AddComponent<UISprite>();
            AddChild(bonusBar, "AddParticle", Vector3.zero).AddComponent<ParticleSystem>();
            bonusBar.AddComponent<UIProgressBar>();
            bonusBar.AddComponent<BonusProgressBar>();
        }
        // The cover's collider spans the full 1280 by 720 screen, so a tap anywhere lands on it.
        GameObject cover = AddBox(root, "EventCover", Vector3.zero);
        cover.GetComponent<BoxCollider>().size = new Vector3(1280f, 720f, 1f);
        cover.AddComponent<DragObject>();
        GameObject skip = AddBox(root, "Skip", new Vector3(560f, -300f, 0f));
        // Depth 1 draws Skip above the cover it shares the screen with.
        skip.AddComponent<UISprite>().depth = 1;
        GameObject arrows = AddChild(root, "NewbieTutorial", Vector3.zero);
        foreach (string arrow in new[] { "right", "left", "up" })
        {
            AddChild(arrows, arrow, Vector3.zero).AddComponent<TweenPosition>().enabled = false;
            // Every arrow starts hidden; the tutorial tests read activeSelf to learn which swipe
            // is asked.
            arrows.transform.Find(arrow).gameObject.SetActive(false);
        }

        GameObject art = new GameObject("Art");
        GameObject opening = AddChild(art, "StartActionCamera", Vector3.zero);
        opening.AddComponent<Camera>();
        opening.AddComponent<Animator>();
        opening.AddComponent<RootAnimationReceiver>();
        AddChild(art, "HorseRoot", Vector3.zero);
        AddChild(art, "princessRoot", Vector3.zero);
        GameObject rig = AddChild(art, "CameraRig", Vector3.zero);
        AddChild(rig, "Camera", Vector3.zero).AddComponent<Camera>();
        AddChild(AddChild(art, "QuickEffect", Vector3.zero), "QuickParticle", Vector3.zero).AddComponent<ParticleSystem>();
        // The speed effect stays inactive until a quick prop turns it on; the props test waits on
        // that.
        art.transform.Find("QuickEffect").gameObject.SetActive(false);

        GameObject raceObj = AddChild(art, "RaceManager", Vector3.zero);
        // Kept inactive so RaceManager wakes only after its runner manager, track, controller,
        // camera and tutorial root are assigned.
        raceObj.SetActive(false);
        GameObject runners = AddChild(raceObj, "Runners", Vector3.zero);
        for (int i = 0; i < 3; i++) scene.Runners[i] = AddRunner(runners, i);
        scene.Race = raceObj.AddComponent<RaceManager>();
        scene.Race.runnerEntityManager = runners.AddComponent<RunnerEntityManager>();
        scene.Race.trackSegmentManager = AddChild(raceObj, "Track", Vector3.zero).AddComponent<TrackSegmentManager>();
        scene.Race.raceController = AddChild(raceObj, "Controller", Vector3.zero).AddComponent<RaceController>();
        scene.Race.autoCam = rig.AddComponent<UnityStandardAssets.Cameras.AutoCam>();
        scene.Race.newbieTutorialUIRoot = arrows;
        raceObj.SetActive(true);

        // The page component is created last, once every object it looks up is in the scene.
        scene.Page = new GameObject("P007Scene").AddComponent<P007Scene>();
        return scene;
    }

    /// <summary>The opening is skipped, and the countdown runs to its end.</summary>
    static void SkipToStart(Scene scene)
    {
        // The timings let the opening reach the point where the cover takes taps and Skip shows;
        // after 2.1 seconds the countdown must be active.
        Wait(0.3f);
        Tap(GameObject.Find("EventCover"));
        Wait(0.2f);
        Tap(GameObject.Find("Skip"));
        Wait(2.1f);
        Assert.True(scene.Countdown.gameObject.activeSelf);
        // The countdown clip's end is raised by hand, followed by one tick for the race to start.
        scene.Countdown.OnFinish();
        EngineLoop.Tick(0.02f);
    }

    /// <summary>
    /// Simulates a one-finger drag from (640, 200); for a by of (200, 0) the moves land at x 690,
    /// 740, 790 and 840, and the touch ends at 840.
    /// </summary>
    static void Swipe(Vector2 by)
    {
        Vector2 from = new Vector2(640f, 200f);
        Touch(from, TouchPhase.Began);
        for (int i = 1; i <= 4; i++) Touch(from + by * (i / 4f), TouchPhase.Moved);
        Touch(from + by, TouchPhase.Ended);
    }

    [Fact]
    public void SwipesSteerThePlayerWhoRacesToTheFinishAndIsPaidCoinsAndBonusPointsByRank()
    {
        Scene scene = Build(false);
        int coins = GameProgressData.Instance.GetCoins();
        int points = GameProgressData.Instance.GetBonusPoints();
        RunnerEntity player = scene.Runners[0];
        SkipToStart(scene);
        Assert.True(player.GetSplineMotion().isRun);

        // A swipe to the right takes the next lane; one upwards jumps.
        Swipe(new Vector2(200f, 0f));
        Wait(0.6f);
        // After 0.6 seconds the lane change must leave the x offset at 0 to three decimal places.
        Assert.Equal(0f, player.GetSplineMotion().positionOffset.x, 3);
        Swipe(new Vector2(0f, 200f));
        Assert.Equal((int)RunnerEntity.E_RunnerAnimation.eJump, player.GetComponentInChildren<Animator>().GetInteger("State"));

        // Pause holds every runner until Resume.
        Tap(scene.Pause);
        Wait(0.5f);
        float z = player.transform.position.z;
        Tap(GameObject.Find("Resume"));
        // Right after Resume the position must still be the paused one; only the next 0.4 seconds
        // of play move the player forward.
        Assert.Equal(z, player.transform.position.z);
        Wait(0.4f);
        Assert.True(player.transform.position.z > z);

        // The rank counts the runners that crossed before the player.
        int ahead = 0;
        // At most 3000 ticks of 0.02 seconds, which is 60 simulated seconds. The count of rivals
        // is taken before each tick, so it reflects the last tick before the results dialog
        // appeared.
        for (int i = 0; i < 3000 && GameObject.FindObjectOfType<RaceAccountsDialog>() == null; i++)
        {
            // A rival counts as crossed once its z reaches 2250.
            ahead = (scene.Runners[1].transform.position.z >= 2250f ? 1 : 0) + (scene.Runners[2].transform.position.z >= 2250f ? 1 : 0);
            EngineLoop.Tick(0.02f);
        }
        RaceAccountsDialog results = GameObject.FindObjectOfType<RaceAccountsDialog>();
        // With one rival across, the rank is 2.
        Assert.Equal(1 + ahead, results.rankNumber);
        // One more tick before the rank icon is read.
        EngineLoop.Tick(0.02f);
        // ahead 0, 1 and 2 pick "hard", "normal" and "easy".
        Assert.Equal(new[] { "hard", "normal", "easy" }[ahead], GameObject.Find("RankIcon").GetComponent<UISprite>().spriteName);

        // One coin a segment on the player's lane; the rank's points and a tenth more for the done page.
        Assert.Equal("50", scene.Coins.text);
        Wait(5f);
        Assert.Equal(coins + 50, GameProgressData.Instance.GetCoins());
        // For example, ahead 1 gives 100 rank points plus a tenth (integer division), so 110 in
        // all; ahead 0 gives 150 plus 15.
        int rankPoints = (3 - ahead) * 50;
        Assert.Equal(points + rankPoints + rankPoints / 10, GameProgressData.Instance.g_RaceBonusPoints);
        // Paying out the bonus page leaves the stored page state empty.
        Assert.Equal("", GameProgressData.Instance.GetRaceBonusPointsState());
        Tap(GameObject.Find("ReturnBtn"));
        Assert.True(LoadingScene.IsLoading);
    }

    /// <summary>
    /// Ticks until the condition holds, for at most 2000 ticks of 0.02 seconds (40 simulated
    /// seconds), and then asserts the condition so a timeout fails.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++) EngineLoop.Tick(0.02f);
        Assert.True(done());
    }

    [Fact]
    public void TheFirstRaceTeachesThreeSwipesStoppingTheRunnersUntilEachIsMade()
    {
        Scene scene = Build(true);
        RunnerEntity player = scene.Runners[0];
        GameObject right = GameObject.Find("UI Root/NewbieTutorial").transform.Find("right").gameObject;
        SkipToStart(scene);
        // The pause button stays hidden for the whole lesson and shows again only at its end.
        Assert.False(scene.Pause.activeSelf);

        // The high obstacle ahead on the player's lane: everyone stops and a right swipe is asked.
        RunUntil(() => right.activeSelf);
        float z = player.transform.position.z;
        Wait(0.2f);
        // Position and rival motion are both frozen while the right arrow is shown.
        Assert.Equal(z, player.transform.position.z);
        Assert.False(scene.Runners[1].GetSplineMotion().isRun);
        Swipe(new Vector2(-200f, 0f));
        Swipe(new Vector2(0f, 200f));
        // The left swipe and the jump are not the asked move, so the arrow stays up.
        Assert.True(right.activeSelf);
        Swipe(new Vector2(200f, 0f));
        Assert.False(right.activeSelf);
        Assert.True(scene.Runners[1].GetSplineMotion().isRun);

        // Then two jumps over the obstacles of the new lane end the lesson.
        GameObject up = right.transform.parent.Find("up").gameObject;
        for (int i = 0; i < 2; i++)
        {
            RunUntil(() => up.activeSelf);
            Swipe(new Vector2(0f, 200f));
            Assert.False(up.activeSelf);
        }
        Assert.True(scene.Pause.activeSelf);
        // Once the lesson ends, the player's look-ahead object is switched off.
        Assert.False(player.transform.Find("IntelligenceCollider").gameObject.activeSelf);
    }

    /// <summary>
    /// A trigger box at (x, 0, z) that the runner meets as it passes.
    /// </summary>
    static GameObject Put(string name, float x, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    [Fact]
    public void PropsGiveTheirPowersForTheirTimeAndObstaclesSlowAnUnshieldedRunner()
    {
        Start();
        GameObject art = new GameObject("Art");
        GameObject quick = AddChild(art, "QuickEffect", Vector3.zero);
        AddChild(quick, "QuickParticle", Vector3.zero).AddComponent<ParticleSystem>();
        quick.SetActive(false);
        RunnerEntity runner = AddRunner(art, 1);
        // These lower speeds are the values the speed asserts below compare against.
        runner.normalMaxSpeed = 25f;
        runner.quickPropSpeed = 35f;
        runner.slowSpeed = 5f;
        Spline path = AddChild(art, "Path", Vector3.zero).AddComponent<Spline>();
        // A straight two-node path from z 0 to z 2000.
        for (int i = 0; i < 2; i++) path.splineNodesArray.Add(AddChild(path.gameObject, "Node" + i, new Vector3(0f, 0f, 2000f * i)).AddComponent<SplineNode>());
        path.UpdateSpline();
        SplineMotion motion = runner.GetSplineMotion();
        motion.spline = path;
        runner.SetCurSplinePathIndex(1);
        // With the look-ahead off, the runner steers only by the test's own calls.
        runner.SetIntelligentModuleEnable(false);
        int coins = 0;
        // Adds up the value of every attribute event, whatever its type, so coins counts more than
        // coin events.
        runner.onChangeAttributes += (RunnerEntity sender, RunnerEntity.E_RunnerColliderEvent type, float value) => coins += (int)value;

        // A magnet pulls in a coin of the next lane; a shield lets an obstacle pass.
        foreach (string prop in new[] { "MagnetProp", "ShieldProp", "DevilProp", "QuickProp" }) Put(prop, prop == "QuickProp" ? 3f : 0f, prop == "QuickProp" ? 200f : 20f).AddComponent<RaceProp>();
        Put("Coin", 3.7f, 60f).AddComponent<RaceCoin>();
        Put("SurfaceObstacle_0", 0f, 100f).AddComponent<RaceObstacle>();
        runner.StartRun();
        RunUntil(() => runner.transform.position.z > 110f);
        // The magnet-pulled coin adds 10; the shield must keep the speed at 25, and the obstacle
        // it hit is gone from the scene.
        Assert.Equal(10, coins);
        Assert.Equal(25f, motion.speed);
        Assert.Null(GameObject.Find("SurfaceObstacle_0"));

        // The devil turns the controls round.
        runner.TurnLeft();
        Wait(0.6f);
        // TurnLeft moves to +3, the right-hand lane, because the devil reversed the controls.
        Assert.Equal(3f, motion.positionOffset.x, 3);

        // The quick prop speeds the runner up for ten seconds.
        RunUntil(() => quick.activeSelf);
        Wait(1f);
        Assert.Equal(35f, motion.speed);
        RunUntil(() => !quick.activeSelf);
        // 1.6 seconds after the effect switches off, the speed is back at 25.
        Wait(1.6f);
        Assert.Equal(25f, motion.speed);

        // Unshielded now, the runner is slowed by an obstacle and speeds up again.
        float z = runner.transform.position.z + 20f;
        Put("HighObstacle_0", 3f, z).AddComponent<RaceObstacle>();
        RunUntil(() => GameObject.Find("HighObstacle_0") == null);
        Wait(0.5f);
        // Half a second after the hit the speed sits between 5 and 6, just above slowSpeed, before
        // it climbs back to 25.
        Assert.InRange(motion.speed, 5f, 6f);
        Wait(1.6f);
        Assert.Equal(25f, motion.speed);
    }
}
