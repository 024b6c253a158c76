using UnityEngine;

/// <summary>
/// Turns its transform with the device while attached: every frame it takes the gyroscope's
/// attitude, changed from the device's right-handed frame into the scene's, with the device held
/// upright looking forward.
/// </summary>
public class GyroController : MonoBehaviour
{
    protected bool mIsAttached = false;

    void Update()
    {
        if (mIsAttached)
        {
            ForceUpdate();
        }
    }

    public void AttachGyro()
    {
        mIsAttached = true;
    }

    public void DetachGyro()
    {
        mIsAttached = false;
    }

    /// <summary>
    /// Takes the attitude now, without waiting for the next frame.
    /// </summary>
    public void ForceUpdate()
    {
        Quaternion attitude = Input.gyro.attitude;
        transform.localRotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
    }
}
