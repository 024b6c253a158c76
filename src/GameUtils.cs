using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's helpers over the framework: this build's switches, reward videos with a callback,
/// painted textures kept as PNG files in the persistent data folder, and small utilities.
/// </summary>
public class GameUtils
{
    // This build carries banner and interstitial ads, the coin store and the coin reward videos; a
    // build without one of them turns its switch on here.
    private const bool ADS_REMOVED = false;
    private const bool COINS_ADS_REMOVED = false;
    private const bool COINS_STORE_REMOVED = false;

    /// <summary>
    /// Whether this build has no ads at all (a player's remove-ads purchase is Common.IsAdsRemoved).
    /// </summary>
    public static bool IsAdsRemoved()
    {
        return ADS_REMOVED;
    }

    /// <summary>
    /// Whether this build has no reward videos that pay coins.
    /// </summary>
    public static bool IsCoinsAdsRemoved()
    {
        return COINS_ADS_REMOVED;
    }

    /// <summary>
    /// Whether this build has no coin store.
    /// </summary>
    public static bool IsCoinsStoreRemoved()
    {
        return COINS_STORE_REMOVED;
    }

    public static bool IsGetFreeRewardVideoReady()
    {
        return WJUtils.IsGetFreeRewardVideoReady(true);
    }

    /// <summary>
    /// Plays a reward video for the key and calls onRewarded once it closes watched to its end.
    /// </summary>
    public static void PlayGetFreeRewardVideo(string key, Action onRewarded)
    {
        Action<string, int> onClose = null;
        onClose = delegate(string closedKey, int rewarded)
        {
            if (closedKey != key)
            {
                return;
            }
            WJUtils.OnGetFreeRewardVideoClose -= onClose;
            if (rewarded != 0)
            {
                onRewarded();
            }
        };
        WJUtils.OnGetFreeRewardVideoClose += onClose;
        WJUtils.PlayGetFreeRewardVideo(key, true);
    }

    /// <summary>
    /// Whether the animator's current state on the layer is the named one.
    /// </summary>
    public static bool IsPlaying(Animator animator, string stateName, int layer)
    {
        return animator.GetCurrentAnimatorStateInfo(layer).IsName(stateName);
    }

    /// <summary>
    /// Shuffles the list in place.
    /// </summary>
    public static void RandomSort<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// Writes the texture as "name.png" in the persistent data folder.
    /// </summary>
    public static void SaveTextureToPersistent(Texture2D texture, string name)
    {
        File.WriteAllBytes(PersistentPngPath(name), texture.EncodeToPNG());
    }

    /// <summary>
    /// Deletes "name.png" from the persistent data folder, if it is there.
    /// </summary>
    public static void RemoveTextureToPersistent(string name)
    {
        string path = PersistentPngPath(name);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// A texture read from the image file at this path.
    /// </summary>
    public static Texture2D GetTexture(string path)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }

    private static string PersistentPngPath(string name)
    {
        return Application.persistentDataPath + "/" + name + ".png";
    }
}
