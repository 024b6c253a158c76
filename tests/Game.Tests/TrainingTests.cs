// Tests of the training page (P006): the levels, the graded taps and the retries.
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>
/// The training page (P006) in the scene objects it looks up: the touch node area, the countdown,
/// the heart bar and the Next button under "UI Root"; under "Art" the horse root that runs a
/// spline with the horse and the princess, the camera pivot, and along the path an obstacle with
/// its danger zone. No animator controller is shipped, so where the horse's controller would
/// change state on its parameters, the test plays that state, as the controller would.
/// </summary>
public class TrainingTests
{
    class Scene
    {
        public P006Scene Page;
        public Animator Horse;
        public GameObject Nodes;
        public CountdownAnimationReceiver Countdown;
        public UIProgressBar Hearts;
        public GameObject Next;
        public GameObject Hurdle;
        public SplineMotion Motion;
    }

    static Scene Build(float obstacleZ)
    {
        GameObject root = Start();
        Scene scene = new Scene();
        scene.Nodes = AddChild(root, "TouchNodeManager", Vector3.zero);
        scene.Nodes.AddComponent<TouchNodeManager>().containerSize = new Vector2(800f, 400f);
        scene.Countdown = AddChild(root, "Countdown", Vector3.zero).AddComponent<CountdownAnimationReceiver>();
        scene.Countdown.gameObject.AddComponent<Animator>();
        scene.Hearts = AddChild(root, "HeartProgressBar", new Vector3(0f, 300f, 0f)).AddComponent<UIProgressBar>();
        scene.Hearts.value = 0.96f;
        AddChild(scene.Hearts.gameObject, "Heart", Vector3.zero).AddComponent<UISprite>();
        scene.Next = AddBox(root, "NextSceneBtn", new Vector3(560f, 300f, 0f));
        scene.Next.AddComponent<UIButton>();
        scene.Next.SetActive(false);

        GameObject art = new GameObject("Art");
        GameObject pivot = AddChild(art, "Pivot", Vector3.zero);
        pivot.AddComponent<Animator>();
        GameObject horseRoot = AddChild(art, "HorseRoot", Vector3.zero);
        horseRoot.SetActive(false);
        scene.Horse = AddChild(horseRoot, "Horse", Vector3.zero).AddComponent<Animator>();
        AddChild(scene.Horse.gameObject, "SpecialNames", new Vector3(0f, 2f, 0f));
        AddChild(horseRoot, "princess", Vector3.zero).AddComponent<Animator>();
        horseRoot.AddComponent<BoxCollider>();
        horseRoot.AddComponent<Rigidbody>().useGravity = false;
        Spline path = AddChild(art, "Path", Vector3.zero).AddComponent<Spline>();
        for (int i = 0; i < 2; i++)
        {
            path.splineNodesArray.Add(AddChild(path.gameObject, "Node" + i, new Vector3(0f, 0f, 100f * i)).AddComponent<SplineNode>());
        }
        path.UpdateSpline();
        scene.Motion = horseRoot.AddComponent<SplineMotion>();
        scene.Motion.spline = path;
        horseRoot.AddComponent<TrainerEntity>().playerMainCamera = AddChild(pivot, "Camera", Vector3.zero);
        horseRoot.SetActive(true);

        // An obstacle: its danger zone picks the outcome, then the hurdle is met.
        GameObject obstacle = AddChild(art, "Obstacle_1", new Vector3(0f, 0f, obstacleZ));
        AddChild(obstacle, "Dangerous", Vector3.zero).AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 20f);
        AddChild(obstacle, "ActionCamera", Vector3.zero).SetActive(false);
        scene.Hurdle = AddChild(obstacle, "Hurdle_1", new Vector3(0f, 0f, 2f));
        scene.Hurdle.AddComponent<Animator>();
        scene.Hurdle.AddComponent<SphereCollider>();
        scene.Hurdle.AddComponent<BoxCollider>();
        AddChild(art, "RecordPoint_1", new Vector3(0f, 0f, 5f)).AddComponent<BoxCollider>();
        foreach (Collider c in art.GetComponentsInChildren<Collider>(true))
        {
            c.isTrigger = c.gameObject != horseRoot;
        }

        scene.Page = new GameObject("P006Scene").AddComponent<P006Scene>();
        return scene;
    }

    static void TapButton(string name)
    {
        Wait(0.5f);
        Tap(WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), name));
        Wait(0.4f);
    }

    /// <summary>The level is chosen, the help read and the countdown played; the horse starts running.</summary>
    static void StartRun(Scene scene, string level)
    {
        Wait(0.3f);
        TapButton(level);
        TapButton("YesBtn");
        Assert.True(scene.Countdown.gameObject.activeSelf);
        // The countdown's animation event at its end.
        scene.Countdown.OnFinish();
        Assert.False(scene.Countdown.gameObject.activeSelf);
        Assert.Equal(0, scene.Horse.GetInteger("TrainingType"));
        Assert.Equal(1, scene.Horse.GetInteger("Progress"));
        scene.Horse.Play("aniRun");
        EngineLoop.Tick(0.02f);
        Assert.True(scene.Motion.isRun);
    }

    [Fact]
    public void ALevelIsChosenTapsAreGradedAndAClearedObstaclePaysTheLevelsCoinsAndTheLastHeartEndsTraining()
    {
        Scene scene = Build(20f);
        int coins = GameProgressData.Instance.GetCoins();
        StartRun(scene, "Training_1");

        // A tap target (one or a pair) appears within the level's interval and a tap on it is graded.
        Wait(0.8f);
        NGUIEventDelegate icon = scene.Nodes.GetComponentInChildren<NGUIEventDelegate>();
        Assert.NotNull(icon);
        Tap(icon.gameObject);
        LabelAdapter grade = GameObject.Find("UI Root").GetComponentInChildren<LabelAdapter>();
        Assert.Equal(StringsTemplate.Tem("TouchGrade_Good").text, grade.GetComponent<UILabel>().text);

        // Riding into the hurdle after a good tap, the horse is asked to clear it.
        RunTo(scene, 1);
        Assert.Equal(1, scene.Horse.GetInteger("Progress"));
        scene.Horse.Play("aniHurdles_a");
        EngineLoop.Tick(0.02f);
        scene.Horse.Play("aniRun");
        EngineLoop.Tick(0.02f);
        Assert.Equal(coins + 8, GameProgressData.Instance.GetCoins());

        // The heart fills the bar while the horse is still in the danger zone: it ends its run
        // once out of it, and the salute brings the Next button.
        Wait(1f);
        Assert.Equal(1f, scene.Hearts.value);
        Assert.False(scene.Nodes.GetComponent<TouchNodeManager>().GetTouchNodeManagerEnable());
        Assert.Equal(0, scene.Horse.GetInteger("TrainingType"));
        RunTo(scene, 4);
        Assert.Equal(2, scene.Horse.GetInteger("Progress"));
        Assert.False(scene.Motion.isRun);
        scene.Horse.Play("allSalute");
        EngineLoop.Tick(0.02f);
        Assert.True(scene.Next.activeSelf);
    }

    static void RunTo(Scene scene, int trainingType)
    {
        for (int i = 0; i < 1000 && scene.Horse.GetInteger("TrainingType") != trainingType; i++) EngineLoop.Tick(0.02f);
        Assert.Equal(trainingType, scene.Horse.GetInteger("TrainingType"));
    }

    [Fact]
    public void MissedTapsFailTheNextObstacleAndTheRunIsRetriedFromTheLastRecordPoint()
    {
        Scene scene = Build(40f);
        StartRun(scene, "Training_0");
        TouchNodeManager nodes = scene.Nodes.GetComponent<TouchNodeManager>();

        RunTo(scene, 1);
        Assert.Equal(0, scene.Horse.GetInteger("Progress"));
        EngineLoop.Tick(0.02f);
        Assert.True(scene.Hurdle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Trigger"));
        scene.Horse.Play("aniHurdles_b");
        EngineLoop.Tick(0.02f);
        Assert.False(nodes.GetTouchNodeManagerEnable());

        scene.Horse.Play("aniRun");
        EngineLoop.Tick(0.02f);
        Assert.InRange(scene.Motion.GetHaveRanLength(), 4f, 7f);
        Assert.True(scene.Hurdle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("aniIdle"));
        Assert.True(nodes.GetTouchNodeManagerEnable());
        Assert.Equal(0.96f, scene.Hearts.value);
    }

    [Fact]
    public void ATapIsPerfectOnceTheHaloNearsItsIconAndAPairEndsWhenBothAreTapped()
    {
        GameObject root = Start();
        DoubleTouchNode pair = WJUtils.InstantiatePrefab("Entities/P006/Prefab/DoubleTouchNode", root).GetComponent<DoubleTouchNode>();
        string grades = "";
        int ends = 0;
        pair.onTouchNodeCallback += (GameObject icon, TouchNodeManager.E_TouchGrade grade) => grades += icon.name + ":" + grade + " ";
        pair.onTouchNodeDestroy += (GameObject icon, TouchNodeManager.E_TouchGrade grade) => ends++;
        pair.ShowNode(root.transform.TransformPoint(new Vector3(-200f, 0f, 0f)), root.transform.TransformPoint(new Vector3(200f, 0f, 0f)), 2);
        GameObject first = pair.transform.Find("TouchIcon_0").gameObject;
        Assert.Equal("TouchIcon_2", first.GetComponent<UISprite>().spriteName);
        EngineLoop.Tick(0.02f);

        // At once the halo is three times the icon: good. Two seconds on it is near its size: perfect.
        Tap(first);
        Assert.Equal("TouchIcon_0:eGood ", grades);
        Assert.Equal(0, ends);
        Wait(2f);
        Tap(pair.transform.Find("TouchIcon_1").gameObject);
        Assert.Equal("TouchIcon_0:eGood TouchIcon_1:ePerfect ", grades);
        Assert.Equal(1, ends);
        Assert.True(pair == null);
    }
}
