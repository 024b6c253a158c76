using UnityEngine;

/// <summary>
/// One point of a Spline: the path passes through this object's world position and takes its
/// rotation there.
/// </summary>
public class SplineNode : MonoBehaviour
{
    public Vector3 Position
    {
        get { return transform.position; }
    }

    public Quaternion Rotation
    {
        get { return transform.rotation; }
    }
}
