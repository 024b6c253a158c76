/*
 * Shows a live device-camera feed as the main texture of this object's renderer. ShowWebCamera
 * stores the wanted facing and starts CallWebCamera. That coroutine asks for webcam permission,
 * stops any running feed, picks a device and plays a new WebCamTexture. SwitchWebCamera flips to
 * the other facing and shows it again. While a feed exists, Update mirrors the object vertically
 * whenever the feed reports a 180-degree rotation, using the scale saved in Start.
 */
using UnityEngine;
using System.Collections;

public class CamDeviceController : MonoBehaviour
{
    /// <summary>
    /// eTypeCount is not a camera; it is the number of facings and serves as the modulus when
    /// SwitchWebCamera cycles.
    /// </summary>
    public enum E_CamDeviceType
    {
        eRear,         // 背面摄像头
        eFrontFacing,  // 前置摄像头
        eTypeCount,
    }



    /// <summary>
    /// 
    /// 操作摄像头
    /// 
    /// </summary>
    [HideInInspector]
    public WebCamTexture webcamTexture;
    protected E_CamDeviceType mCamDeviceType;
    /// <summary>
    /// Captured in Start. Update rebuilds localScale from it every frame, so repeated flips never
    /// accumulate.
    /// </summary>
    protected Vector3 mOriginalScale = Vector3.zero;

    private void Awake()
    {

    }

    private void Start()
    {
        mOriginalScale = transform.localScale;
    }

    private void Update()
    {
        if (webcamTexture != null) 
        {
            if (webcamTexture.videoRotationAngle == 180)
            {
                transform.localScale = new Vector3(mOriginalScale.x, -mOriginalScale.y, mOriginalScale.z);
            }
            else
            {
                transform.localScale = mOriginalScale;
            }
        }
    }

    protected IEnumerator CallWebCamera()
    {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            if (webcamTexture != null)
            {
                webcamTexture.Stop();
            }

            WebCamDevice[] devices = WebCamTexture.devices;

            string deviceName = string.Empty;
            if (devices.Length > 0)
            {
                for (int i = 0; i < devices.Length; i++)
                {
                    // The first device whose facing matches the requested type wins. A value of
                    // eTypeCount matches neither branch.
                    if ((mCamDeviceType == E_CamDeviceType.eRear) && (!devices[i].isFrontFacing))
                    {
                        deviceName = devices[i].name;
                        break;
                    }
                    else if ((mCamDeviceType == E_CamDeviceType.eFrontFacing) && (devices[i].isFrontFacing))
                    {
                        deviceName = devices[i].name;
                        break;
                    }
                }
                // When no device has the wanted facing, the first listed device is used instead.
                if (deviceName == string.Empty)
                {
                    deviceName = devices[0].name;
                }

                webcamTexture = new WebCamTexture(deviceName, Screen.width, Screen.height, 40);
                GetComponent<Renderer>().material.mainTexture = webcamTexture;
                webcamTexture.Play();
            }
            else
            {
                StartCoroutine(CallWebCamera());
            }
        }
    }

    public void ShowWebCamera(E_CamDeviceType camType)
    {
        mCamDeviceType = camType;
        StartCoroutine(CallWebCamera());
    }

    public void HideWebCamera()
    {
        if (webcamTexture != null)
        {
            webcamTexture.Stop();
        }
    }

    //切换摄像头
    public void SwitchWebCamera()
    {
        int currentType = (int)mCamDeviceType;
        // Cycles between the two facings. eRear (0) + 1 = 1 gives eFrontFacing. eFrontFacing (1) +
        // 1 = 2, and 2 % 2 = 0 gives eRear again.
        currentType = (currentType + 1) % (int)E_CamDeviceType.eTypeCount;
        ShowWebCamera((E_CamDeviceType)currentType);
    }
}
