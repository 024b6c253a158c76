// Plain stand-in of the phone's native side: the Android/iOS plug-in that the game's WJUtils bridge
// calls for billing, ads, reward videos, analytics and the system dialogs. No store, ad network or
// phone is here. Billing answers unpaid: no product is owned (only a test's own MarkOwned call may
// mark one) and every purchase request fails through the callback it was given (only a test's own
// PayNextPurchase call may let one through). No banner or interstitial is shown (size zero), no
// reward video is ever ready (only a test's own LoadRewardVideo call may ready one), and the other
// calls are recorded in Calls instead of being sent. Its state belongs to one data folder
// (Application.persistentDataPath): it lasts across restarts and starts empty on another folder.
// The photo album is a folder under it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Platform
{
    public static class NativePlatform
    {
        static string sPhone;
        static readonly HashSet<string> sOwned = new HashSet<string>();
        static readonly List<string> sCalls = new List<string>();
        static readonly HashSet<string> sWatched = new HashSet<string>();
        static bool sBannerShown;
        static int sPaidPurchases;
        static int sLoadedVideos;

        /// <summary>The calls that a phone would have carried out or sent on, oldest first, as
        /// "Name(arg, arg)".</summary>
        public static IList<string> Calls { get { Phone(); return sCalls; } }

        /// <summary>Whether the product is owned. Nothing is, unless a test marked it.</summary>
        public static bool IsPurchased(string productId)
        {
            Phone();
            return productId != null && sOwned.Contains(productId);
        }

        /// <summary>For tests only: marks a product owned, as a finished purchase would on a phone.
        /// Nothing in the game or the host calls it.</summary>
        public static void MarkOwned(string productId)
        {
            Phone();
            sOwned.Add(productId);
        }

        /// <summary>For tests only: the player pays for the next purchase request, as on a phone.
        /// Nothing in the game or the host calls it.</summary>
        public static void PayNextPurchase()
        {
            Phone();
            sPaidPurchases++;
        }

        /// <summary>No store can be reached: the request fails, reported through the callback with the
        /// request's tag and false, unless a test paid for it: then the product is owned and the
        /// callback says true.</summary>
        public static void Purchase(int tag, string productId, Action<int, bool> onResult)
        {
            Record("Purchase", productId);
            bool paid = sPaidPurchases > 0;
            if (paid)
            {
                sPaidPurchases--;
                sOwned.Add(productId);
            }
            onResult(tag, paid);
        }

        /// <summary>The store's product details (maps of productID, productPrice,
        /// productDescription): the store can't be reached, so none.</summary>
        public static List<object> GetProductInfoList()
        {
            return new List<object>();
        }

        public static void ShowBanner(string adUnitId, char sizeCode, int x, int y)
        {
            Record("ShowBanner", adUnitId, sizeCode.ToString(), x.ToString(), y.ToString());
            sBannerShown = true;
        }

        public static void HideBanner()
        {
            Record("HideBanner");
            sBannerShown = false;
        }

        /// <summary>Whether a banner was asked for and not hidden since.</summary>
        public static bool IsBannerShown()
        {
            Phone();
            return sBannerShown;
        }

        /// <summary>No ad ever loads, so no banner is on the screen.</summary>
        public static bool IsBannerOnScreen()
        {
            return false;
        }

        public static Vector2 GetBannerSize(char sizeCode)
        {
            return Vector2.zero;
        }

        public static void ShowInterstitial(string location)
        {
            Record("ShowInterstitial", location);
        }

        /// <summary>For tests only: a reward video has loaded, as an ad network would load one; it is
        /// watched to its end when played. Nothing in the game or the host calls it.</summary>
        public static void LoadRewardVideo()
        {
            Phone();
            sLoadedVideos++;
        }

        /// <summary>No reward video ever loads here, whether or not one is asked for, unless a test
        /// loaded one.</summary>
        public static bool IsRewardVideoReady(bool loadIfNone)
        {
            Phone();
            return sLoadedVideos > 0;
        }

        /// <summary>With no video to play, the video closes at once, unwatched (rewarded 0); a video
        /// that a test loaded is watched to its end (rewarded 1).</summary>
        public static void PlayRewardVideo(string key, bool loadNext, Action<string, int> onClose)
        {
            Record("PlayRewardVideo", key);
            int rewarded = 0;
            if (sLoadedVideos > 0)
            {
                sLoadedVideos--;
                sWatched.Add(key);
                rewarded = 1;
            }
            onClose(key, rewarded);
        }

        /// <summary>Whether a reward video for the key was watched to its end.</summary>
        public static bool IsRewardVideoWatched(string key)
        {
            Phone();
            return key != null && sWatched.Contains(key);
        }

        /// <summary>Analytics, notifications, rating, mail, URLs, dialogs and actions: recorded, not
        /// sent.</summary>
        public static void Send(string name, params string[] args)
        {
            Record(name, args);
        }

        /// <summary>The album: the PNG picture is kept as a new file in the album's folder under the
        /// data folder, and the call is recorded with the album and the file's name.</summary>
        public static void SaveToAlbum(byte[] png, string album)
        {
            string folder = Path.Combine(Application.persistentDataPath, album);
            Directory.CreateDirectory(folder);
            string file = "Photo" + (Directory.GetFiles(folder).Length + 1) + ".png";
            File.WriteAllBytes(Path.Combine(folder, file), png);
            Record("SaveToAlbum", album, file);
        }

        /// <summary>The version of the program that runs the game.</summary>
        public static string GetVersionName()
        {
            Assembly app = Assembly.GetEntryAssembly();
            return app == null ? string.Empty : app.GetName().Version.ToString();
        }

        static void Record(string name, params string[] args)
        {
            Phone();
            sCalls.Add(name + "(" + string.Join(", ", args) + ")");
        }

        /// <summary>Another data folder is another phone: nothing owned, nothing recorded.</summary>
        static void Phone()
        {
            if (sPhone == Application.persistentDataPath)
                return;
            sPhone = Application.persistentDataPath;
            sOwned.Clear();
            sCalls.Clear();
            sWatched.Clear();
            sBannerShown = false;
            sPaidPurchases = 0;
            sLoadedVideos = 0;
        }
    }
}
