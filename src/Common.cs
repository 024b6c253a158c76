/*
 * Static helpers shared across the game. They decide whether features are unlocked, from a
 * feature's own purchase, a bundle purchase and a video-unlock switch read from the bundle's store
 * description. They also show banner and interstitial ads and shift UI anchors clear of the
 * banner, look up store prices and descriptions, and play 2D and 3D sounds. Each non-one-shot 2D
 * play stores its id under its sound key in a shared static dictionary, which the key-based stop,
 * pause, resume, is-playing and mutex checks read. Throttled playback keeps a separate per-key
 * timestamp table. All of this state is static and shared by every caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TORVILOR;

public class Common
{
    public const string URL_LIKE_US       = "http://www.facebook.com/TorvilorGame";
    public const string URL_FOR_PARENTS   = "http://www.studio.example/for_parents.html";
    public const string FACEBOOK_APPID    = "YOUR_FACEBOOK_APP_ID";
    public const string FACEBOOK_SHARE    = "";
    public const string SAVETO_ALBUM_FOLDER = "PrincessHorseClub";
    public const string PACKAGE_NAME	  = "com.torvilor.princesshorseclub";
    public const string DESCRIPTION_NAME  = "Princess Horse Racing";
    public const string THIS_APP_ID       = "YOUR_APP_ID";
    public const string THIS_APP_STORE_URL      = "market://details?id=com.torvilor.princesshorseclub";
    public const string THIS_APP_STORE_URL_LONG = "https://play.google.com/store/apps/details?id=com.torvilor.princesshorseclub";
 
    public const string GOOGLE_ADS_ID = "YOUR_ADMOB_BANNER_ID";
    public const string GOODLE_ADS_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_ID";

    public const string EMAIL_FEEDBACK   = "contact@studio.example" + "|" + "Feedback about " + DESCRIPTION_NAME + "!(Android) V";
    public const string EMAIL_SHARE      = "|" + DESCRIPTION_NAME + "!|" + "Look at the best app for you!\n\nIt's the funnest Kids game.\n\nHere is a link to " + DESCRIPTION_NAME + " in the App Store: " + THIS_APP_STORE_URL_LONG + "|";
    
    public const string RATE_TITLE       = "";
    public const string RATE_MESSAGE     = "If you like this game please rate it to keep free updates coming. Thanks!";
	public const string RATE_URL		 = "https://play.google.com/store/apps/details?id=com.torvilor.princesshorseclub";
    public const bool RATE_NEW_VERSION_RATE_AGAIN = false;

    public const string URL_MOREGAME_DEF = "market://search?q=lorvaria&c=apps";

	public enum AdsPosition
	{
		Top,
		Bottom
	}
    /// <summary>
    /// Remembered so that ShowAdsLastPos and SetUIAnchorOffsetByAds reuse the side last requested;
    /// it starts at Bottom and is left unchanged when ads are removed, because ShowAds returns
    /// before assigning it.
    /// </summary>
    private static AdsPosition s_lastAdPos = AdsPosition.Bottom;
    /// <summary>
    /// Raised by ChartBoostAddCounter; ChartBoostCheckCounterAndShow shows an interstitial when it
    /// equals exactly 3 and resets it to 0 only when it shows one.
    /// </summary>
    private static int s_chartBoostCount = 0;
    /// <summary>
    /// Sound key to the id of that key's most recent non-one-shot play; a replay overwrites the
    /// entry, so earlier instances of the same key can no longer be reached by key.
    /// </summary>
    private static Dictionary<string,int> s_soundIds = new Dictionary<string,int>();
    private static string s_default_audio_path = "Audio/";
    /// <summary>
    /// Left null until the first PlaySoundEffect builds it from the language setting; it is then
    /// cached, so a later language change does not alter it.
    /// </summary>
    private static string s_localization_audio_path = null;

    /// <summary>
    /// True when the bundle is owned, or when all six feature checks pass; three of those checks
    /// can pass through a video unlock, while the other three need their own product or the bundle.
    /// </summary>
    public static bool IsInAppPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId) ||
            (IsSpaPurchased()             &&
            IsTakePhotosPurchased()       &&
            IsCleanHousePurchased()       &&
            IsHorseDressPurchased()       &&
            IsHorseFoodPurchased()        &&
            IsPrincessDressPurchased()    );
    }

    /// <summary>
    /// Owned when this feature's product or the bundle is bought, or when video unlocks are enabled
    /// and the panel reports this feature's code unlocked; the &amp;= means both conditions must
    /// hold for the free path.
    /// </summary>
    public static bool IsSpaPurchased()
    {
        bool isFree = IsEnableVideoGetFree();
        isFree &= GetFreePanel.IsUnlock("P003");
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Spa").IapId, StoreTemplate.Tem("GetAll").IapId) || isFree;
    }

    public static bool IsTakePhotosPurchased()
    {
        bool isFree = IsEnableVideoGetFree();
        isFree &= GetFreePanel.IsUnlock("P005");
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("TakePhotos").IapId, StoreTemplate.Tem("GetAll").IapId) || isFree;
    }

    public static bool IsCleanHousePurchased()
    {
        bool isFree = IsEnableVideoGetFree();
        isFree &= GetFreePanel.IsUnlock("P008");
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("CleanHouse").IapId, StoreTemplate.Tem("GetAll").IapId) || isFree;
    }

    /// <summary>
    /// Unlike the three features above, this one and the two below have no video-unlock path.
    /// </summary>
    public static bool IsHorseDressPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("HorseDress").IapId, StoreTemplate.Tem("GetAll").IapId);
    }
    public static bool IsHorseFoodPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("HorseFood").IapId, StoreTemplate.Tem("GetAll").IapId);
    }
    public static bool IsPrincessDressPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("PrincessDress").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// Switch read from the bundle's store description: a last character of '0' disables video
    /// unlocks, and anything else enables them. An empty description is replaced by "1", so it is
    /// enabled; a bundle missing from the product list yields "unknown", which ends in 'n', so that
    /// is enabled as well.
    /// </summary>
    public static bool IsEnableVideoGetFree()
    {
        bool isEnableVideoGetFree   = false;
        string getAllDesc           = GetProductDescription(StoreTemplate.Tem("GetAll").IapId);
        getAllDesc                  = getAllDesc == string.Empty ? "1" : getAllDesc;

        if(getAllDesc[getAllDesc.Length - 1] == '0')
        {
            isEnableVideoGetFree    = false;
        }
        else
        {
            isEnableVideoGetFree    = true;
        }
        return isEnableVideoGetFree;
    }

    public static void ShowAds(AdsPosition adPos)
    {
        if(IsAdsRemoved())
            return;
        
        s_lastAdPos = adPos;
        // Top is sent as -1 and Bottom as -2 in the last argument; the other arguments are fixed.
        int iAdPos = (adPos == AdsPosition.Top) ? -1 : -2;
		WJUtils.ShowAds(GOOGLE_ADS_ID, '5', -2, iAdPos);
    }
	
	public static AdsPosition GetAdsLastPos()
	{
		return s_lastAdPos;
	}
	
	public static void ShowAdsLastPos()
	{
		ShowAds(s_lastAdPos);
	}
	
	/// <summary>
	/// Zero when ads are removed, so layout code reserves no space for a banner.
	/// </summary>
	public static Vector2 GetAdsRealSize()
	{
        if (IsAdsRemoved())
        {
            return Vector2.zero;
        }
		return WJUtils.GetAdsRealSize('5');
	}

    public static Vector2 GetAdsRealSizeNgui()
    {
        Vector2 realPixelSize = WJUtils.Pixel2Ngui(GetAdsRealSize());
        return realPixelSize;
    }
    
    public static bool IsAdsRemoved()
    {
        return WJUtils.IsAdsRemoved();
    }

    public static bool IsAdsReallyVisible()
    {
        return WJUtils.IsAdsReallyVisible();
    }
	
	/// <summary>
	/// Eases a backing mask and a set of anchored widgets toward the banner, so it is meant to be
	/// called repeatedly. The mask is created once from a prefab and found again by the name
	/// "AdsMask" under "UI Root". Mask height and anchor offsets each move 40% of the way to their
	/// target per call.
	/// </summary>
	public static void SetUIAnchorOffsetByAds(string[] anchorGoPaths)
	{
		bool isAdsReallyVisible = Common.IsAdsReallyVisible();
        GameObject goUIRoot = GameObject.Find("UI Root");
		Transform tfUIRoot = goUIRoot.transform;
		
		// 检查是否已经有黑框了
		GameObject goAdsMask = null;
		Transform tfAdsMask = tfUIRoot.Find("AdsMask");
		if(tfAdsMask) goAdsMask = tfAdsMask.gameObject; 

		// 给广告所在的UI线进行偏移
		float offsetX = 0f;
		if(isAdsReallyVisible)
		{
			Common.AdsPosition adsPos = Common.GetAdsLastPos();
			Vector2 sizeAds = Common.GetAdsRealSizeNgui();

			if(!goAdsMask) 
			{
                GameObject goAsset = Resources.Load("UI/Common/Prefabs/AdsMask") as GameObject;

                // Created only when no child named "AdsMask" exists yet, so repeated calls reuse
                // the same mask.
                goAdsMask = NGUITools.AddChild(goUIRoot, goAsset);
                // Moves the mask 400 units toward negative z from where AddChild placed it.
                goAdsMask.transform.localPosition -= new Vector3(0, 0, 400);

				goAdsMask.name = "AdsMask";
			}
			UIAnchor anchor = goAdsMask.GetComponent<UIAnchor>();
            UIBasicSprite mask = goAdsMask.GetComponent<UISprite>();
            // Width is fixed at 1536. Height blends 60% old and 40% banner height in NGUI units;
            // starting at 0 with a 100-unit banner it goes 40, 64, 78.
            mask.SetDimensions(1536, (int)(mask.height * 0.6f + 0.4f * sizeAds.y));
            if(adsPos == Common.AdsPosition.Bottom)
            {
                anchor.side       = UIAnchor.Side.Bottom;
                mask.pivot        = UIWidget.Pivot.Bottom;
            }
            else
            {
                anchor.side       = UIAnchor.Side.Top;
                mask.pivot        = UIWidget.Pivot.Top;
            }

			goAdsMask.SetActive(true);
			anchor.enabled = true;
			
			// Uses the raw pixel height, not the NGUI size used for the mask. Bottom gives a
			// positive offset, pushing anchors up; Top gives a negative one, pushing them down.
			offsetX = -Common.GetAdsRealSize().y; 
			if(adsPos == Common.AdsPosition.Bottom)
			{
				offsetX = -offsetX;
			} 
		}
		else if(goAdsMask)
		{
			UISprite bsMask = goAdsMask.GetComponent<UISprite>();
			UIAnchor anchor = goAdsMask.GetComponent<UIAnchor>();
            // With no banner showing, the mask height shrinks to 60% per call (100, 60, 36 ...)
            // and int truncation brings it to 0; the mask itself stays active.
            bsMask.SetDimensions(1536, (int)(bsMask.height * 0.6f));
            anchor.enabled = true;
		}
		
		// 设置倍商店按钮偏移
        for (int i = 0; i < anchorGoPaths.Length; ++i)
		{
            string p = anchorGoPaths[i];
            // Paths not found under UI Root are skipped; each listed object is expected to carry a
            // UIAnchor.
            if(tfUIRoot.Find(p) == null) continue;
            UIAnchor anchor = tfUIRoot.Find(p).GetComponent<UIAnchor>();
            // An anchor already at the target is left alone; otherwise it moves 40% of the gap, so
            // with y 0 and target 90 it reads 36 after one call and 57.6 after two.
            if(anchor.pixelOffset.y != offsetX)
            {
                anchor.pixelOffset.y = anchor.pixelOffset.y * 0.6f + 0.4f * offsetX;
                anchor.enabled = true;
            }
		}
	}
	
	public static void ShowChartBoost(bool forceShow = false, 
	                                 WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
	{
        // forceShow bypasses the removed-ads check; without it nothing is shown once ads are
        // removed.
        if (WJUtils.IsAdsRemoved() && !forceShow)
        {
            return;
        }
        
		WJUtils.ShowChartboost(location);
	}
	
	public static void ChartBoostAddCounter()
	{
        s_chartBoostCount++;
	}

	public static bool ChartBoostCheckCounterAndShow(bool forceCount = false,
	                                                 bool forceShow = false,
	                                                 WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
	{
        if (WJUtils.IsAdsRemoved() && !forceShow)
        {
            return false;
        }
        
		// Only forceShow bypasses the removed-ads check above; forceCount only skips the counter.
		// A counter raised past 3 without a check in between does not reach the equality again,
		// and only a forced show resets it.
		if(s_chartBoostCount == 3 || forceCount || forceShow)
		{
			WJUtils.ShowChartboost(location);
			s_chartBoostCount = 0;
			return true;
		}
		return false;
	}

    /// <summary>
    /// Each list item must be a Dictionary&lt;string,object&gt; holding string "productID" and
    /// "productPrice" entries. The first matching id wins, and "unknown" is returned when none
    /// matches.
    /// </summary>
    public static string GetProductPriceByIapId(List<object> productInfoList, string iapId)
    {
        Dictionary<string,object> infoDic;
        foreach (object obj in productInfoList) 
        {
            infoDic = (Dictionary<string,object>)obj;
            if((string)infoDic["productID"] == iapId)
            {
                return (string)infoDic["productPrice"];
            }
        }
        return "unknown";
    }

    public static string GetProductPriceByIapId(string iapId)
    {
        return Common.GetProductPriceByIapId(WJUtils.GetProductInfoList(), iapId);
    }


    /// <summary>
    /// Has three outcomes that callers can tell apart: a matching product with a description
    /// returns it, a match without one returns an empty string, and no match returns "unknown".
    /// IsEnableVideoGetFree depends on the last two.
    /// </summary>
    public static string GetProductDescription(List<object> productInfoList, string iapId)
    {
        Dictionary<string,object> infoDic;
        foreach (object obj in productInfoList) 
        {
            infoDic = (Dictionary<string,object>)obj;
            if((string)infoDic["productID"] == iapId)
            {
                if(infoDic.ContainsKey("productDescription"))
                {
                    return (string)infoDic["productDescription"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        return "unknown";
    }
    
    public static string GetProductDescription(string iapId)
    {
        return Common.GetProductDescription(WJUtils.GetProductInfoList(), iapId);
    }

    public static void PlaySoundEffect3D(GameObject go, string soundKey, bool isloop, float minDis, float maxDis, float volume, float delay, int audioSourceIndex = 0)
    {
        AudioSource audioSource;
        // The source at audioSourceIndex is reused if present; otherwise one more source is
        // appended. On an object with one source, asking for index 3 adds a single source, which
        // then sits at index 1.
        AudioSource[] audioSources = go.GetComponents<AudioSource>();
        if (audioSources.Length <= audioSourceIndex)
        {
            audioSource = go.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }
        else
        {
            audioSource = audioSources[audioSourceIndex];
        }
        
        SoundTemplate st;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }
        
        // A template name may list several clip paths separated by ':', and one is picked at
        // random on each play. Clips are loaded from the path as given, with no language folder,
        // unlike PlaySoundEffect.
        string[] audioNames = st.Name.Split(':');
        audioSource.clip = Resources.Load<AudioClip>(audioNames[WJUtils.RandomInt(audioNames.Length)]);

        audioSource.loop = isloop;
        audioSource.volume = volume;

        //参照Unity设置
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = minDis;
        audioSource.maxDistance = maxDis;
        
        audioSource.PlayDelayed(delay);
    }

    public static void PlaySoundEffect3D(GameObject go, string soundKey, int audioSourceIndex = 0)
    {
        SoundTemplate st;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }

        // Distances default to 1 and 500; looping, volume and delay come from the sound template.
        PlaySoundEffect3D(go, soundKey, st.IsLoop, 1f, 500f, st.Volume, st.Delay, audioSourceIndex);
    }

    public static void StopSoundEffect3D(GameObject go, int audioSourceIndex = -1)
    {
        AudioSource[] audioSources = go.GetComponents<AudioSource>();
        
        // -1 stops every AudioSource on the object; any other index that is out of range does
        // nothing.
        if (audioSourceIndex == -1)
        {
            foreach (AudioSource audSource in audioSources)
            {
                audSource.Stop();
            }
        }
        else if (audioSourceIndex < audioSources.Length)
        {
            audioSources[audioSourceIndex].Stop();
        }
    }
    
    public static void PlayBackground(string key)
    {
        // The key is looked up directly rather than with TryGetValue; one ':'-separated name is
        // chosen at random and played at volume 1.
        string names = SoundTemplate.Tem(key).Name;
        string[] names_split = names.Split(':');
        names = names_split[UnityEngine.Random.Range(0, names_split.Length)];
        WJSound2D.PlayBackgroundMusic(names, 1.0f);
    }
    
    public static int PlaySoundEffect(string soundKey)
    {
        SoundTemplate st;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1;
        }
        return PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, false, st);
    }

	public static int PlaySoundEffect(string soundKey, float probability)
	{
		// Range(0, 100) on ints yields 0 to 99, so p runs from 0.00 to 0.99, and the sound plays
		// when p does not exceed probability. For example, 0.3 plays on 31 of the 100 values, 1
		// always plays, and 0 still plays on one value in 100.
		float p = UnityEngine.Random.Range(0, 100) / 100.0f;
		if(p > probability)
		{
			return -1;
		}
		
		SoundTemplate st;
		if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
		{
			Debug.LogWarning("not found SoundEffect key:" + soundKey);
			return -1;
		}
		return PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, false, st);
	}
    
    /// <summary>
    /// Main 2D play path that all the 2D overloads reach. Passing the template in st skips a second
    /// dictionary lookup. Returns -1 on any failure and for one-shot plays.
    /// </summary>
    public static int PlaySoundEffect(string soundKey, float delay, bool isLoop, float volume, bool bOneShot = false, SoundTemplate st = null)
    {
        int soundID = -1;
        if (st == null && !SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1;
        }
        
        string[] names = st.Name.Split(':');
        if (names.Length == 0)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:"+soundKey);
            return -1;
        }
        // Names such as "a::b" split into an empty entry; when that entry is drawn, the play fails
        // below.
        string name = names[UnityEngine.Random.Range(0, names.Length)];
        if (name == string.Empty)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:" + soundKey);
            return -1;
        }
        
        //互斥列表
        if (st.MutexSoundID != string.Empty)
        {
            names = st.MutexSoundID.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                if (IsPlaySoundEffect(names[i]))
                {
                    Debug.Log("播放声音失败[被互斥掉了!]: " + soundKey);
                    return -1;
                }
            }
        }
        
        //互斥并停止列表
        if (st.MutexAndStopSoundID != string.Empty)
        {
            names = st.MutexAndStopSoundID.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                StopSoundEffect(names[i]);
            }
        }
        
        if (s_localization_audio_path == null)
        {
            s_localization_audio_path = "Audio/" + SettingReader.ScriptableObject.Language.ToString() + "/";
        }
        // The language folder is tried first, then the shared "Audio/" folder.
        AudioClip clip = Resources.Load<AudioClip>(s_localization_audio_path + name);
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>(s_default_audio_path + name);
        }
        
        if (clip == null)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}",
                    s_localization_audio_path + name,
                    s_default_audio_path + name));
            return -1;
        }
        
        // One-shot plays return -1 and are not recorded, so they cannot be stopped, paused or
        // mutex-checked by key.
        if (bOneShot)
            WJSound2D.PlayEffectOneShot(clip, volume);
        else
        {
            soundID = WJSound2D.PlayEffect(clip, isLoop, volume, delay);
            // Only successful plays are recorded, replacing any earlier id kept for the same key.
            if (soundID != -1)
            {
                if (s_soundIds.ContainsKey(soundKey))
                {
                    s_soundIds[soundKey] = soundID;
                }
                else
                {
                    s_soundIds.Add(soundKey, soundID);
                }
            }
        }
        return soundID;
    }

    public static void PlaySoundEffectOneShot(string soundKey)
    {
        SoundTemplate st;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return;
        }
        PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, true, st);
    }

    public static void StopSoundEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            StopSoundEffect(s_soundIds[soundKey]);
        }
    }

    public static void StopSoundEffect(int soundId)
    {
        WJSound2D.StopEffect(soundId);
    }

    public static bool IsPlaySoundEffect(string soundKey)
    {
        bool isPlaying = false;
        if (s_soundIds.ContainsKey(soundKey))
        {
            isPlaying = IsPlaySoundEffect(s_soundIds[soundKey]);
        }
        return isPlaying;
    }

    public static bool IsPlaySoundEffect(int soundId)
    {
        return WJSound2D.IsPlaying(soundId);
    }

    public static void PauseEffect(int soundId)
    {
        WJSound2D.PauseEffect(soundId);
    }

    public static void PauseEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            PauseEffect(s_soundIds[soundKey]);
        }
    }

    public static void ResumeEffect(int soundId)
    {
        WJSound2D.ResumeEffect(soundId);
    }

    public static void ResumeEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            ResumeEffect(s_soundIds[soundKey]);
        }
    }

    public static WJSound2D.PlayingEffectInfo FindSoundEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            return WJSound2D.FindEffect(s_soundIds[soundKey]);
        }

        return null;
    }
    
    /// <summary>
    /// Sound key to the realtimeSinceStartup value of its last throttled play; this clock is not
    /// scaled by Time.timeScale.
    /// </summary>
    protected static Dictionary<string,float> mSoundLastPlayTime = new Dictionary<string,float>();

    //按time间隔播放声音，interval：间隔时间
    public static int PlaySoundEffectByInterval(string soundKey, float interval)
    {
        SoundTemplate st;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return -1;
        }

        return PlaySoundEffectByInterval(soundKey, interval, st.Delay, st.IsLoop, st.Volume);
    }

    /// <summary>
    /// The first call for a key plays at once and records the time. Later calls play only when
    /// strictly more than interval seconds have passed: with interval 0.5 after a play at 10.0, a
    /// call at 10.5 returns -1 and one at 10.6 plays. The timestamp is updated even if
    /// PlaySoundEffect then refuses the sound.
    /// </summary>
    public static int PlaySoundEffectByInterval(string soundKey, float interval, float delay, bool isLoop, float volume)
    {
        if (mSoundLastPlayTime.ContainsKey(soundKey))
        {
            if (mSoundLastPlayTime[soundKey] + interval < Time.realtimeSinceStartup)
            {
                mSoundLastPlayTime[soundKey] = Time.realtimeSinceStartup;
                return PlaySoundEffect(soundKey, delay, isLoop, volume);
            }
        }
        else
        {
            mSoundLastPlayTime.Add(soundKey, Time.realtimeSinceStartup);
            return PlaySoundEffect(soundKey, delay, isLoop, volume);
        }

        return -1;
    }

    /// <summary>
    /// Clearing lets every key play immediately on its next throttled call.
    /// </summary>
    public static void ClearIntervalSoundTimeDictionary()
    {
        mSoundLastPlayTime.Clear();
    }

    public static void ShowFirstTimeRate()
    {
        // The stored flag limits this prompt to the first call per install.
        if(PlayerPrefs.GetInt("first_rate_show", 0) == 0)
        {
            WJUtils.FirstTimeRating(Common.RATE_TITLE, Common.RATE_MESSAGE, Common.RATE_URL);
            PlayerPrefs.SetInt("first_rate_show", 1);
            PlayerPrefs.Save();
        }
    }
    
    /// <summary>
    /// name is a resource path, and parent is optional. The prefab must carry a ParticleSystem.
    /// With isSoundEffect, the sound key is built from the last path segment, so "Effects/Stars"
    /// plays "Particles:Stars".
    /// </summary>
    public static ParticleSystem ShowParticles(string name, GameObject parent, bool autoDestroy = true, bool isSoundEffect = false)
    {
        ParticleSystem ps;
        if (parent != null)
        {
            ps = WJUtils.InstantiatePrefab(name, parent).GetComponent<ParticleSystem>();
        }
        else
        {
            ps = WJUtils.InstantiatePrefab(name).GetComponent<ParticleSystem>();
        }

        if (autoDestroy)
        {
            ps.gameObject.AddComponent<ParticleSystemDestroyer>();
        }

        if (isSoundEffect)
        {
            string psName = name.Substring(name.LastIndexOf('/') + 1);
            PlaySoundEffect("Particles:" + psName);
        }
        
        return ps;
    }
    
    public static GameObject InstantiateDump(string prefabFullpath)
    {
        GameObject ins = UnityEngine.Object.Instantiate(Resources.Load(prefabFullpath)) as GameObject;
        UILabel[] labels = ins.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in labels)
        {
            // Labels whose names start with '@' get their text from the strings template, keyed by
            // the full name including the '@'.
            if (l.name.StartsWith("@"))
            {
                l.text = StringsTemplate.Tem(l.name).text;
            }
        }

        return ins;
    }

    public static GameObject InstantiateDump(string prefabFullpath, GameObject parent, bool layerFollowParent = true)
    {
        // The object is created without a parent and then attached under parent by AddChild.
        return WJUtils.AddChild(parent, InstantiateDump(prefabFullpath), layerFollowParent);
    }
}
