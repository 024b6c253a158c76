/*
 * Spawns touch targets one at a time at random spots inside a rectangle of containerSize, centred
 * on this object. Enabling schedules a coroutine that waits a random interval and then shows a
 * single or a double node. Each node's grade is forwarded through onTouchNodeCallback. When a node
 * destroys itself, the next spawn is scheduled, so the chain runs for as long as the manager stays
 * enabled. Pause and Resume are passed on to the nodes under this object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TouchNodeManager : MonoBehaviour
{
    public enum E_TouchGrade
    {
        ePerfect,
        eGood,
        eMiss,
        eDestroy,
        eTypeCount,
    }

    public enum E_TouchNode
    {
        eSingleNode,
        eDoubleNode,
        eTypeCount,
    }

    public delegate void TouchNodeCallback(GameObject touchNode, E_TouchGrade grade);

    public Vector2 containerSize;
    public event TouchNodeCallback onTouchNodeCallback;

    public Vector2 spawnTouchNodeIntervalRange = Vector2.one;
    public int spawnSingleProbability = 80;
    public int spawnDoubleProbability = 20;

    protected float mContainerLeftX;
    protected float mContainerRightX;
    protected float mContainerTopY;
    protected float mContainerBottomY;

    protected bool mTouchNodeManagerEnable;
    protected IEnumerator mSpawnTouchNodeIenumeratro;
    protected bool mTouchNodeAlive;

    protected int mStage;

    void Awake()
    {
        // The bounds are in local space and centred on zero. For example, a containerSize of (8,
        // 4) gives x from -4 to 4 and y from -2 to 2. They are computed once, so changing
        // containerSize later does not move them.
        mContainerLeftX = -containerSize.x / 2.0f;
        mContainerRightX = containerSize.x / 2.0f;
        mContainerTopY = containerSize.y / 2.0f;
        mContainerBottomY = -containerSize.y / 2.0f;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The stage is captured when the spawn is scheduled, so a SetStage call during the delay does
    /// not affect this node.
    /// </summary>
    protected IEnumerator SpawnTouchNode(float delay, E_TouchNode type, int stage)
    {
        yield return new WaitForSeconds(delay);

        // The node counts as alive only from the moment it appears, not while the delay is still
        // running.
        mTouchNodeAlive = true;
        if (type == E_TouchNode.eSingleNode)
        {
            SpawnSingleTouchNode(stage);
        }
        else if (type == E_TouchNode.eDoubleNode)
        {
            SpawnDoubleTouchNode(stage);
        }
    }

    protected Vector3 randomPosByContainer(float left, float right, float bottom, float top)
    {
        float x = Random.Range(left, right);
        float y = Random.Range(bottom, top);
        Vector3 position = new Vector3(x, y, 0.0f);
        // TransformPoint turns the local point into world space, so the rectangle follows this
        // object's position, rotation and scale.
        position = transform.TransformPoint(position);

        return position;
    }

    protected void SpawnSingleTouchNode(int stage)
    {
        string assetPath = "Entities/P006/Prefab/SingleTouchNode";
        GameObject prefab = WJUtils.InstantiatePrefab(assetPath, gameObject);
        SingleTouchNode touchNode = prefab.GetComponent<SingleTouchNode>();
        touchNode.ShowNode(randomPosByContainer(mContainerLeftX, mContainerRightX, mContainerBottomY, mContainerTopY), stage);
        touchNode.onTouchNodeCallback += OnTouchNodeCallback;
        touchNode.onTouchNodeDestroy += OnTouchNodeDestroy;
    }

    protected void SpawnDoubleTouchNode(int stage)
    {
        string assetPath = "Entities/P006/Prefab/DoubleTouchNode";
        GameObject prefab = WJUtils.InstantiatePrefab(assetPath, gameObject);
        DoubleTouchNode touchNode = prefab.GetComponent<DoubleTouchNode>();

        // The two targets are drawn from separate halves with a central gap of a fifth of the
        // width. For a width of 10, the left target gets x from -5 to -1 and the right target gets
        // x from 1 to 5.
        float left = mContainerLeftX;
        float right = -containerSize.x / 10.0f;
        float bottom = mContainerBottomY;
        float top = mContainerTopY;
        Vector3 leftPos = randomPosByContainer(left, right, bottom, top);

        left = containerSize.x / 10.0f;
        right = mContainerRightX;
        bottom = mContainerBottomY;
        top = mContainerTopY;
        Vector3 rightPos = randomPosByContainer(left, right, bottom, top);

        touchNode.ShowNode(leftPos, rightPos, stage);
        touchNode.onTouchNodeCallback += OnTouchNodeCallback;
        touchNode.onTouchNodeDestroy += OnTouchNodeDestroy;
    }

    protected void DelaySpawnTouchNodeDispose()
    {
        float delay = Random.Range(spawnTouchNodeIntervalRange.x, spawnTouchNodeIntervalRange.y);
        // The integer Random.Range gives 0 to 99. With the default of 80, values 0 to 80 (81 of
        // them) choose a single node, and the remaining values choose a double node.
        int val = Random.Range(0, 100);
        E_TouchNode type = E_TouchNode.eSingleNode;
        if (val <= spawnSingleProbability)
        {
            type = E_TouchNode.eSingleNode;
        }
        else
        {
            type = E_TouchNode.eDoubleNode;
        }
        // The enumerator is kept so that disabling can stop a spawn that is still waiting out its
        // delay.
        mSpawnTouchNodeIenumeratro = SpawnTouchNode(delay, type, mStage);
        StartCoroutine(mSpawnTouchNodeIenumeratro);
    }

    protected void OnTouchNodeCallback(GameObject touchNode, E_TouchGrade grade)
    {
        if (onTouchNodeCallback != null)
        {
            onTouchNodeCallback(touchNode, grade);
        }
    }

    protected void OnTouchNodeDestroy(GameObject touchNode, E_TouchGrade grade)
    {
        // A destroyed node is what drives the chain: the next spawn is scheduled only from here,
        // and only while the manager is enabled.
        mTouchNodeAlive = false;
        if (mTouchNodeManagerEnable)
        {
            DelaySpawnTouchNodeDispose();
        }
    }

    public void SetTouchNodeManagerEnable(bool enable)
    {
        // Setting the same value again does nothing, which prevents a second spawn chain from
        // being started.
        if (mTouchNodeManagerEnable == enable)
        {
            return;
        }
        mTouchNodeManagerEnable = enable;
        if (mTouchNodeManagerEnable)
        {
			// A node still on screen continues the chain when it is destroyed.
			if (!mTouchNodeAlive)
			{
				DelaySpawnTouchNodeDispose();
			}
		}
        else
        {
            // Stops only a pending delayed spawn. A node already on screen stays there, and when
            // it is destroyed it does not schedule another, because the flag is now false.
            StopCoroutine(mSpawnTouchNodeIenumeratro);
        }

    }

    public bool GetTouchNodeManagerEnable()
    {
        return mTouchNodeManagerEnable;
    }

    public int GetStage()
    {
        return mStage;
    }

    public void SetStage(int stage)
    {
        mStage = stage;
    }

    public void Pause()
    {
        // Reaches every single and double node below this object in the hierarchy; there is no
        // separate list of spawned nodes.
        SingleTouchNode[] singleTouchNodes = GetComponentsInChildren<SingleTouchNode>();
        DoubleTouchNode[] doubleTouchNodes = GetComponentsInChildren<DoubleTouchNode>();
        for (int i = 0; i < singleTouchNodes.Length; i++)
        {
            singleTouchNodes[i].Pause();
        }
        for (int i = 0; i < doubleTouchNodes.Length; i++)
        {
            doubleTouchNodes[i].Pause();
        }

	}

	public void Resume()
	{
		SingleTouchNode[] singleTouchNodes = GetComponentsInChildren<SingleTouchNode>();
		DoubleTouchNode[] doubleTouchNodes = GetComponentsInChildren<DoubleTouchNode>();
		for (int i = 0; i < singleTouchNodes.Length; i++)
		{
			singleTouchNodes[i].Resume();
		}
		for (int i = 0; i < doubleTouchNodes.Length; i++)
		{
			doubleTouchNodes[i].Resume();
		}
    }
}
