using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Platform;

/// <summary>
/// The studio framework's static bridge: scene helpers (find, add, instantiate, hit tests, unit
/// conversion, parsing) done here, and the calls that reach the phone (purchases, ads, reward
/// videos, analytics, dialogs) handed to its native side.
/// </summary>
public static class WJUtils
{
    /// <summary>
    /// Where an interstitial is shown, as the native side names its places.
    /// </summary>
    public enum ChartboostLocation
    {
        LevelComplete
    }

    /// <summary>
    /// Raised when a reward video closes, with the key it was played for and whether it was watched
    /// to its end (non-zero).
    /// </summary>
    public static event Action<string, int> OnGetFreeRewardVideoClose;

    private static Texture2D s_lastScreenshot;

    #region GameObject
    /// <summary>
    /// The direct child with this name (or path), or null.
    /// </summary>
    public static GameObject FindGameObjectByName(this GameObject parent, string name)
    {
        Transform child = parent.transform.Find(name);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// The descendant with this name, looked for among the children first and then deeper, inactive
    /// ones included; null when there is none.
    /// </summary>
    public static GameObject FindGameObjectByNameInAllChildren(this GameObject parent, string name)
    {
        GameObject found = FindGameObjectByName(parent, name);
        for (int i = 0; found == null && i < parent.transform.childCount; i++)
        {
            found = FindGameObjectByNameInAllChildren(parent.transform.GetChild(i).gameObject, name);
        }
        return found;
    }

    /// <summary>
    /// The component T on the descendant with this name; null when either is missing.
    /// </summary>
    public static T FindComponent<T>(this GameObject parent, string name) where T : Component
    {
        GameObject go = FindGameObjectByNameInAllChildren(parent, name);
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// Puts child under parent with an identity local transform, taking the parent's layer when
    /// asked.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject child, bool layerFollowParent = true)
    {
        Transform t = child.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        if (layerFollowParent)
        {
            child.layer = parent.layer;
        }
        return child;
    }

    /// <summary>
    /// Instantiates the prefab at this Resources path, under parent when one is given (keeping the
    /// prefab's local transform). Null, with an error logged, when there is no such prefab.
    /// </summary>
    public static GameObject InstantiatePrefab(string path, GameObject parent = null)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("WJUtils.InstantiatePrefab: no prefab at " + path);
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = prefab.transform.localPosition;
            go.transform.localRotation = prefab.transform.localRotation;
            go.transform.localScale = prefab.transform.localScale;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// Puts the skinned mesh in skin on the skeleton whose transforms are given (the first is its
    /// root): the mesh moves beside that root, under the same parent, and the skin's own copies of
    /// the bones (the rest of the skin, and the mesh's children named as bones) are destroyed.
    /// Returns the mesh's renderer.
    /// </summary>
    public static SkinnedMeshRenderer Skin2Skeleton(GameObject skin, Transform[] skeleton)
    {
        HashSet<string> boneNames = new HashSet<string>();
        foreach (Transform bone in skeleton)
        {
            boneNames.Add(bone.name);
        }

        SkinnedMeshRenderer renderer = skin.GetComponentInChildren<SkinnedMeshRenderer>(true);
        renderer.transform.parent = skeleton[0].parent;
        if (renderer.gameObject != skin)
        {
            UnityEngine.Object.Destroy(skin);
        }
        foreach (Transform child in renderer.transform)
        {
            if (boneNames.Contains(child.name))
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
        return renderer;
    }
    #endregion

    #region Screen and math
    /// <summary>
    /// Whether the ray from cam through the screen point hits a collider of go (or, when
    /// includeChildren, of one of its descendants).
    /// </summary>
    public static bool IsScreenPointHitGameObject(Vector2 screenPoint, GameObject go, Camera cam, bool includeChildren)
    {
        Ray ray = cam.ScreenPointToRay(screenPoint);
        foreach (RaycastHit hit in Physics.RaycastAll(ray))
        {
            for (Transform t = hit.collider.transform; t != null; t = includeChildren ? t.parent : null)
            {
                if (t == go.transform)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Screen pixels in the units of the "UI Root" (its active height spans the screen's height).
    /// </summary>
    public static float Pixel2Ngui(float pixels)
    {
        GameObject go = GameObject.Find("UI Root");
        UIRoot root = go == null ? null : go.GetComponent<UIRoot>();
        if (root == null)
        {
            return pixels;
        }
        return pixels * root.activeHeight / Screen.height;
    }

    public static Vector2 Pixel2Ngui(Vector2 pixels)
    {
        return new Vector2(Pixel2Ngui(pixels.x), Pixel2Ngui(pixels.y));
    }

    /// <summary>
    /// "x,y" as the templates hold it, e.g. "0.7,1.0".
    /// </summary>
    public static Vector2 ParsePositionString(string text)
    {
        string[] parts = text.Split(',');
        return new Vector2(ParseFloat(parts[0]), ParseFloat(parts[1]));
    }

    /// <summary>
    /// "(x, y, z)" as the templates hold it, e.g. "(1.3, 1.3, 1.3)".
    /// </summary>
    public static Vector3 ParseVector3String(string text)
    {
        string[] parts = text.Trim().TrimStart('(').TrimEnd(')').Split(',');
        return new Vector3(ParseFloat(parts[0]), ParseFloat(parts[1]), ParseFloat(parts[2]));
    }

    private static float ParseFloat(string text)
    {
        return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The angle in degrees that turns from into to about the up axis: positive when the turn is
    /// clockwise seen from above, as a y rotation is, and negative the other way.
    /// </summary>
    public static float CalcIncludedAngle(Vector3 from, Vector3 to)
    {
        Vector3 cross = Vector3.Cross(from, to);
        float angle = (float)Math.Atan2(cross.magnitude, Vector3.Dot(from, to)) * Mathf.Rad2Deg;
        return cross.y < 0f ? -angle : angle;
    }

    /// <summary>
    /// A random whole number from 0 to max - 1.
    /// </summary>
    public static int RandomInt(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }

    /// <summary>
    /// Reads the screen as it stands into a new texture, stamps the water mark texture at this
    /// Resources path into its bottom right corner, and has the phone save it to the album when
    /// asked (else SaveToAlbum may do it later). ReleaseLastScreenshot frees it.
    /// </summary>
    public static Texture2D CaptureScreenWithWaterMark3D(string waterMarkPath, bool saveToAlbum)
    {
        ReleaseLastScreenshot();
        Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        Texture2D mark = Resources.Load<Texture2D>(waterMarkPath);
        if (mark != null)
        {
            int left = shot.width - mark.width;
            for (int y = 0; y < mark.height; y++)
            {
                for (int x = 0; x < mark.width; x++)
                {
                    Color c = mark.GetPixel(x, y);
                    shot.SetPixel(left + x, y, Color.Lerp(shot.GetPixel(left + x, y), c, c.a));
                }
            }
        }
        shot.Apply();
        if (saveToAlbum)
        {
            SaveToAlbum(shot);
        }
        s_lastScreenshot = shot;
        return shot;
    }

    /// <summary>
    /// Hands the phone the picture, as a PNG, to keep in the game's album folder.
    /// </summary>
    public static void SaveToAlbum(Texture2D picture)
    {
        NativePlatform.SaveToAlbum(picture.EncodeToPNG(), Common.SAVETO_ALBUM_FOLDER);
    }

    public static void ReleaseLastScreenshot()
    {
        if (s_lastScreenshot != null)
        {
            UnityEngine.Object.Destroy(s_lastScreenshot);
            s_lastScreenshot = null;
        }
    }
    #endregion

    #region In-app purchase
    /// <summary>
    /// Whether the phone's store reports either product as owned.
    /// </summary>
    public static bool IsInAppPurchased(this string iapId, string orIapId = null)
    {
        return NativePlatform.IsPurchased(iapId) || (orIapId != null && NativePlatform.IsPurchased(orIapId));
    }

    /// <summary>
    /// Asks the phone's store to buy the product. The callback runs only when it was bought, with
    /// the tag and the product id; a failed or cancelled purchase ends here, logged.
    /// </summary>
    public static void InAppPurchase(int tag, string iapId, Action<int, string> callback)
    {
        NativePlatform.Purchase(tag, iapId, delegate(int callbackTag, bool bought)
        {
            if (bought)
            {
                callback(callbackTag, iapId);
            }
            else
            {
                Debug.Log("In-app purchase not made: " + iapId);
            }
        });
    }

    public static List<object> GetProductInfoList()
    {
        return NativePlatform.GetProductInfoList();
    }

    /// <summary>
    /// Whether the remove-ads product is owned, or everything ("GetAll"), as a NoAds lock counts it.
    /// </summary>
    public static bool IsAdsRemoved()
    {
        return IsInAppPurchased(StoreTemplate.Tem("NoAds").IapId, StoreTemplate.Tem("GetAll").IapId);
    }
    #endregion

    #region Ads
    public static void ShowAds(string adUnitId, char sizeCode, int x, int y)
    {
        NativePlatform.ShowBanner(adUnitId, sizeCode, x, y);
    }

    public static void HideAds()
    {
        NativePlatform.HideBanner();
    }

    /// <summary>
    /// Whether a banner was asked for and not hidden.
    /// </summary>
    public static bool IsAdsVisible()
    {
        return NativePlatform.IsBannerShown();
    }

    /// <summary>
    /// Whether a banner is actually on the screen.
    /// </summary>
    public static bool IsAdsReallyVisible()
    {
        return NativePlatform.IsBannerOnScreen();
    }

    /// <summary>
    /// The banner's size in screen pixels.
    /// </summary>
    public static Vector2 GetAdsRealSize(char sizeCode)
    {
        return NativePlatform.GetBannerSize(sizeCode);
    }

    public static void ShowChartboost(ChartboostLocation location)
    {
        NativePlatform.ShowInterstitial(location.ToString());
    }
    #endregion

    #region Reward videos
    /// <summary>
    /// Whether a reward video is ready; when none is and autoCache, the phone is asked to load one.
    /// </summary>
    public static bool IsGetFreeRewardVideoReady(bool autoCache)
    {
        return NativePlatform.IsRewardVideoReady(autoCache);
    }

    /// <summary>
    /// Plays a reward video for the key; OnGetFreeRewardVideoClose tells when it closes.
    /// </summary>
    public static void PlayGetFreeRewardVideo(string getFreeLockKey, bool autoCache)
    {
        NativePlatform.PlayRewardVideo(getFreeLockKey, autoCache, delegate(string key, int rewarded)
        {
            if (OnGetFreeRewardVideoClose != null)
            {
                OnGetFreeRewardVideoClose(key, rewarded);
            }
        });
    }

    /// <summary>
    /// Whether the reward video for the key was watched to its end.
    /// </summary>
    public static bool IsGetFreeUnlocked(string getFreeLockKey)
    {
        return NativePlatform.IsRewardVideoWatched(getFreeLockKey);
    }
    #endregion

    #region Phone services
    public static void UmengEvent(string eventId)
    {
        NativePlatform.Send("UmengEvent", eventId);
    }

    public static void UmengEvent(string eventId, string label)
    {
        NativePlatform.Send("UmengEvent", eventId, label);
    }

    public static void UmengEvent(string eventId, string[] labels)
    {
        string[] args = new string[labels.Length + 1];
        args[0] = eventId;
        labels.CopyTo(args, 1);
        NativePlatform.Send("UmengEvent", args);
    }

    public static void RegisterNotification()
    {
        NativePlatform.Send("RegisterNotification");
    }

    public static void FirstTimeRating(string title, string message, string url)
    {
        NativePlatform.Send("FirstTimeRating", title, message, url);
    }

    public static void PromptForRating(string title, string message, string url, bool newVersionRateAgain)
    {
        NativePlatform.Send("PromptForRating", title, message, url, newVersionRateAgain.ToString());
    }

    /// <summary>
    /// Mail in the form "to|subject|body|attachment" (parts may be left off).
    /// </summary>
    public static void SendEMail(string mail)
    {
        NativePlatform.Send("SendEMail", mail);
    }

    public static void OpenURL(string url)
    {
        NativePlatform.Send("OpenURL", url);
    }

    public static void ShowForParentDialog(string appKey, string url)
    {
        NativePlatform.Send("ShowForParentDialog", appKey, url);
    }

    public static void ShowMoreGameDialog(string appKey, string url)
    {
        NativePlatform.Send("ShowMoreGameDialog", appKey, url);
    }

    /// <summary>
    /// Runs a WJAction on the native side.
    /// </summary>
    public static void CallAction_Void(int action, string param)
    {
        NativePlatform.Send("CallAction_Void", ((WJAction)action).ToString(), param);
    }

    public static string GetThisAppVerName()
    {
        return NativePlatform.GetVersionName();
    }
    #endregion
}
