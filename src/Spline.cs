using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A smooth path through its nodes in list order (a Catmull-Rom curve, which passes through every
/// node). Points are asked for by the share of the path's length, 0 at the first node and 1 at the
/// last, so equal steps of that share are equal distances. UpdateSpline must run again after the
/// node list or the nodes change.
/// </summary>
public class Spline : MonoBehaviour
{
    //路径节点，按顺序经过
    public List<SplineNode> splineNodesArray = new List<SplineNode>();

    // Samples taken along each segment to measure its length.
    protected const int SegmentSamples = 16;

    // Length from the first node to each sample; sample i lies in segment i / SegmentSamples.
    protected float[] mSampleLengths = new float[] { 0f };

    public float Length
    {
        get { return mSampleLengths[mSampleLengths.Length - 1]; }
    }

    void Awake()
    {
        UpdateSpline();
    }

    /// <summary>
    /// Measures the path again from the current nodes.
    /// </summary>
    public void UpdateSpline()
    {
        int segmentCount = Mathf.Max(splineNodesArray.Count - 1, 0);
        mSampleLengths = new float[segmentCount * SegmentSamples + 1];
        if (segmentCount == 0)
        {
            return;
        }
        Vector3 lastPoint = splineNodesArray[0].Position;
        for (int i = 1; i < mSampleLengths.Length; i++)
        {
            int segment = (i - 1) / SegmentSamples;
            Vector3 point = GetSegmentPoint(segment, (float)(i - segment * SegmentSamples) / SegmentSamples);
            mSampleLengths[i] = mSampleLengths[i - 1] + (point - lastPoint).magnitude;
            lastPoint = point;
        }
    }

    public Vector3 GetPositionOnSpline(float param)
    {
        if (splineNodesArray.Count < 2)
        {
            return splineNodesArray.Count == 1 ? splineNodesArray[0].Position : transform.position;
        }
        int segment;
        float t;
        FindSegment(param, out segment, out t);
        return GetSegmentPoint(segment, t);
    }

    /// <summary>
    /// The rotation turns from one node's rotation to the next one's along each segment.
    /// </summary>
    public Quaternion GetOrientationOnSpline(float param)
    {
        if (splineNodesArray.Count < 2)
        {
            return splineNodesArray.Count == 1 ? splineNodesArray[0].Rotation : transform.rotation;
        }
        int segment;
        float t;
        FindSegment(param, out segment, out t);
        return Quaternion.Slerp(splineNodesArray[segment].Rotation, splineNodesArray[segment + 1].Rotation, t);
    }

    /// <summary>
    /// Turns a share of the length (clamped to 0..1) into a segment and the curve parameter in it.
    /// </summary>
    protected void FindSegment(float param, out int segment, out float t)
    {
        float length = Mathf.Clamp(param, 0f, 1f) * Length;
        int sample = 1;
        while (sample < mSampleLengths.Length - 1 && mSampleLengths[sample] < length)
        {
            sample++;
        }
        float from = mSampleLengths[sample - 1];
        float to = mSampleLengths[sample];
        float samplePos = sample - 1 + (to > from ? (length - from) / (to - from) : 0f);
        segment = Mathf.Min((int)(samplePos / SegmentSamples), splineNodesArray.Count - 2);
        t = samplePos / SegmentSamples - segment;
    }

    /// <summary>
    /// The point at t (0..1) between node segment and node segment + 1; the end nodes stand in for
    /// the missing neighbours.
    /// </summary>
    protected Vector3 GetSegmentPoint(int segment, float t)
    {
        int last = splineNodesArray.Count - 1;
        Vector3 p0 = splineNodesArray[Mathf.Max(segment - 1, 0)].Position;
        Vector3 p1 = splineNodesArray[segment].Position;
        Vector3 p2 = splineNodesArray[segment + 1].Position;
        Vector3 p3 = splineNodesArray[Mathf.Min(segment + 2, last)].Position;
        float t2 = t * t;
        float t3 = t2 * t;
        return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
    }
}
