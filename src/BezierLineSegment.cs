/*
 * Stores end and control points and the rotations from forward onto each leg; CalculateDir must
 * run before IsStraight compares them.
 */
using UnityEngine;

public struct BezierLineSegment
{
    public Vector3 fromPoint;
    public Vector3 toPoint;
    public Vector3 controlPoint;
    public Quaternion fromDir;
    public Quaternion toDir;

    public void CalculateDir()
    {
        fromDir = Quaternion.FromToRotation(Vector3.forward, controlPoint - fromPoint);
        toDir = Quaternion.FromToRotation(Vector3.forward, toPoint - controlPoint);
    }

    public bool IsStraight()
    {
        return fromDir == toDir;
    }
}
