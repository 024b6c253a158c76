/*
 * Draws a jagged line between two transforms by midpoint displacement and regenerates it every
 * `interval` seconds. `Update` triggers `DrawChainLightning`, which clears the shared point list,
 * fills it through `CollectLinPos` and copies it into the `LineRenderer`.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class ChainLightning : MonoBehaviour
{
    public float yOffset = 0.0f;
    public float detail = 1.0f;
    public float displacement = 15.0f;
    public float interval = 0.1f;

    public Transform target;
    public Transform start;

    protected LineRenderer mLineRender;

    protected List<Vector3> mLinePosList;

    protected float mPassTime = 0.0f;

    protected void Awake()
    {
        mLineRender = GetComponent<LineRenderer>();
        mLinePosList = new List<Vector3>();
    }

    private void Update()
    {
        // The timer only accumulates on frames that do not redraw, and it resets to zero on the
        // redraw frame.
        if (mPassTime > interval)
        {
            mPassTime = 0.0f;
            DrawChainLightning();
        }
        else
        {
            mPassTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Recursively splits the segment at a randomly offset midpoint, halving `displace` at each
    /// level. It appends only each leaf's start point, so the caller must add the final end point
    /// itself. With `displacement` 15 and `detail` 1, splitting happens at 15, 7.5, 3.75 and 1.875
    /// and stops at 0.9375. That gives 16 leaves, and 17 vertices once the end point is added.
    /// </summary>
    private void CollectLinPos(Vector3 startPos, Vector3 destPos, float displace)
    {
        if (displace < detail)
        {
            mLinePosList.Add(startPos);
        }
        else
        {
            float halfX = (startPos.x + destPos.x) / 2.0f;
            float halfY = (startPos.y + destPos.y) / 2.0f;
            float halfZ = (startPos.z + destPos.z) / 2.0f;

            // Each axis moves by up to half of `displace` either way, because `Random.value - 0.5`
            // lies in -0.5..0.5.
            halfX += (float)(UnityEngine.Random.value - 0.5) * displace;
            halfY += (float)(UnityEngine.Random.value - 0.5) * displace;
            halfZ += (float)(UnityEngine.Random.value - 0.5) * displace;
            Vector3 midpoint = new Vector3(halfX, halfY, halfZ);

            CollectLinPos(startPos, midpoint, displace / 2.0f);
            CollectLinPos(midpoint, destPos, displace / 2.0f);
        }
    }

    public void DrawChainLightning()
    {
        mLinePosList.Clear();

        // A missing `start` or `target` leaves its end at the world origin.
        Vector3 p = Vector3.zero;
        Vector3 q = Vector3.zero;
        if (target != null)
        {
            //注意相对坐标需要转换为世界坐标
            q = target.position + Vector3.up * yOffset;     //list 末尾
        }
        if (start != null)
        {
            p = start.position + Vector3.up * yOffset;      //list 头部
        }

        CollectLinPos(p, q, displacement);
        mLinePosList.Add(q);

        mLineRender.SetVertexCount(mLinePosList.Count);

        for (int i = 0, count = mLinePosList.Count; i < count; ++i)
        {
            mLineRender.SetPosition(i, mLinePosList[i]);
        }
    }
}
