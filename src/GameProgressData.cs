/*
 * Keeps player progress in PlayerPrefs behind a singleton. This covers first-run flags, the
 * selected character, per-character outfit and accessory slots, coins, items bought with coins,
 * food counts, sign-in info, race bonus claims and a tutorial flag. Most setters call
 * PlayerPrefs.Save at once, but the two first-run-scene setters and the Clear methods only write
 * or delete. The public g_ fields are held only in memory and are not persisted here.
 */
using UnityEngine;

public class GameProgressData : Singleton<GameProgressData>
{
    const string s_datakey_select_role_key = "[select_role_key]";



    //bonus points
    public int g_RaceBonusPoints;



    //p007
    public int g_P007PlayCount;

    public bool g_IsShowAds = true;

    public GameProgressData()
    {
      
    }

    /********************* First Run Scene  *************************/
    public bool IsFirstRunMainScene()
    {
        // Reads true until DisenableFirstRunMainScene stores 0; that setter does not call Save
        // itself.
        return PlayerPrefs.GetInt("IsFirstRunMainScene", 1) == 1;
    }

    public void DisenableFirstRunMainScene()
    {
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
    }

    public bool IsFirstRunMiniGame()
    {
        return PlayerPrefs.GetInt("IsFirstRunMiniGame", 1) == 1;
    }
    
    public void DisenableFirstRunMiniGame()
    {
        PlayerPrefs.SetInt("IsFirstRunMiniGame", 0);
    }
    /**************************************************************/

    //存储 选择的女孩
    public string SelectRoleKey
    {
        get { return GetSelectRoleKey(); }
        set { SaveSelectRoleKey(value); }
    }
    protected string GetSelectRoleKey()
    {
        // Returns "1001" when no choice has been stored.
        return PlayerPrefs.GetString(s_datakey_select_role_key, "1001");
    }
    protected void SaveSelectRoleKey(string selectRoleKey)
    {
        PlayerPrefs.SetString(s_datakey_select_role_key, selectRoleKey);
        PlayerPrefs.Save();
    }


    //存储穿衣服
    protected string ConnectDressKey(string roleKey, string dressType)
    {
        // Builds one key per character and slot, for example roleKey "1001" and dressType "2" give
        // "[Role1001_Dress2]"; an absent key reads back as an empty string.
        return "[Role" + roleKey + "_Dress" + dressType + "]";
    }
    public string QueryDress(string roleKey, string dressType)
    {
        return PlayerPrefs.GetString(ConnectDressKey(roleKey, dressType), string.Empty);
    }

    public void SetDress(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectDressKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }

    public void ClearDress(string roleKey, string dressType)
    {
        PlayerPrefs.DeleteKey(ConnectDressKey(roleKey, dressType));
    }

    //存储穿饰品
    protected string ConnectHandsKey(string roleKey, string dressType)
    {
        // Uses a "_Hands" part instead of "_Dress", so accessory keys never collide with outfit
        // keys for the same character and type.
        return "[Role" + roleKey + "_Hands" + dressType + "]";
    }
    public string QueryHands(string roleKey, string dressType)
    {
        return PlayerPrefs.GetString(ConnectHandsKey(roleKey, dressType), string.Empty);
    }
    public void SetHands(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectHandsKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }
    public void ClearHands(string roleKey, string dressType)
    {
        PlayerPrefs.DeleteKey(ConnectHandsKey(roleKey, dressType));
    }

    //是不是第一次运行
    public bool IsFirstRun()
    {
        // The meaning is inverted in storage: an absent key or 0 means first run, and
        // SetIsFirstRun(false) stores 1.
        return PlayerPrefs.GetInt("IsFirstRun", 0) == 0;
    }

    public void SetIsFirstRun(bool isFirstRun)
    {
        PlayerPrefs.SetInt("IsFirstRun", isFirstRun ? 0 : 1);
        PlayerPrefs.Save();
    }



    public bool IsNewDress(string dressKey)
    {
        // An item with no stored flag counts as new.
        return PlayerPrefs.GetInt("IsNewDress_" + dressKey, 1) != 0;
    }

    public void SetIsNewDress(string dressKey, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewDress_" + dressKey, isNew ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool IsDressedDress()
    {
        return PlayerPrefs.GetInt("IsDressedDress", 0) != 0;
    }

    public void SetDressedDress(bool DressedDress)
    {
        PlayerPrefs.SetInt("IsDressedDress", DressedDress ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool IsDressedHat()
    {
        // The hat defaults to dressed, while the outfit above defaults to not dressed.
        return PlayerPrefs.GetInt("IsDressedHat", 1) != 0;
    }

    public void SetDressedHat(bool DressedHat)
    {
        PlayerPrefs.SetInt("IsDressedHat", DressedHat ? 1 : 0);
        PlayerPrefs.Save();
    }

    public int GetCoins()
    {
        // A fresh install starts with 800 coins.
        return PlayerPrefs.GetInt("CollectCoins", 800);
    }

    public void SaveCoins(int value)
    {
        PlayerPrefs.SetInt("CollectCoins", value);
        PlayerPrefs.Save();

    }

    public void ChangeCoins(int changeValue)
    {
        // Adds to the stored balance with no clamping, so a negative change larger than the
        // balance stores a negative value.
        int totalCoins = GetCoins() + changeValue;
        SaveCoins(totalCoins);
    }

    public bool IsPurchasedByCoin(string key)
    {
        // Any stored value above 0 counts as bought; PurchasedByCoin always writes 1.
        if (PlayerPrefs.GetInt("PurchasedByCoin_" + key, 0) > 0)
            return true;

        return false;
    }

    public void PurchasedByCoin(string key)
    {
        PlayerPrefs.SetInt("PurchasedByCoin_" + key, 1);
        PlayerPrefs.Save();
    }

    //获取食品数量
    public int GetFood(string key)
    {
        return PlayerPrefs.GetInt("Food_" + key, 0);
    }

    public void SaveFood(string key, int value)
    {
        PlayerPrefs.SetInt("Food_" + key, value);
        PlayerPrefs.Save();
    }

    public void ChangeFood(string key, int value)
    {
        int totalFoods = GetFood(key) + value;
        SaveFood(key, totalFoods);
    }

    /*   Sign    */
    public string GetSignInfo()
    {
        // Returns a fixed default string when nothing has been saved; the stored format is set by
        // its callers.
        return PlayerPrefs.GetString("SignInfo", "1970/1/1_0");
    }

    public void SaveSignInfo(string info)
    {
        PlayerPrefs.SetString("SignInfo", info);
        PlayerPrefs.Save();
    }



    /********************* RACE BONUS POINTS  *************************/
    //从playerpref读取关卡状态（赛跑领取奖励按钮是否触发）
    public string GetRaceBonusPointsState()
    {
        // Holds entries written as the scene number, a '|' and a claim flag, '0' for unclaimed and
        // '1' for claimed. An empty string means no scenes are tracked.
        return PlayerPrefs.GetString("RaceBonusPointsState", string.Empty);
    }

    public void SetRaceBonusPointsState(string raceBonusPointsState)
    {
        PlayerPrefs.SetString("RaceBonusPointsState", raceBonusPointsState);
        PlayerPrefs.Save();
    }

    //查找playerpref里面是否有该关卡
    public bool IsSceneInRaceBonusPointsState(int sceneEnum)
    {
        string state = GetRaceBonusPointsState();

        if (state == string.Empty)
        {
            return false;
        }
        else
        {
            // Matches the scene number followed by '|' anywhere in the string, whatever its flag.
            string searchScene = sceneEnum + "|";
            int index = state.IndexOf(searchScene);
            if (index != -1)
            {
                return true;
            }
            return false;
        }
    }

    //查找playerpref里面该关卡是否已领取
    public bool GetSceneStateInRaceBonusPointsState(int sceneEnum)
    {
        string state = GetRaceBonusPointsState();

        if (state == string.Empty)
        {
            return false;
        }
        else
        {
            // True only when the entry for this scene carries flag 1.
            string searchScene = sceneEnum + "|1";
            int index = state.IndexOf(searchScene);
            if (index != -1)
            {
                return true;
            }
            return false;
        }
    }

    //修改playerpref里面该关卡为已领取
    public bool ChangeRaceBonusPointsState(int sceneEnum)
    {
        string state = GetRaceBonusPointsState();
        if (state == string.Empty)
        {
            return false;
        }
        else
        {
            // Only an entry with flag 0 is flipped to 1, and Replace rewrites every occurrence. No
            // entry is added here, so a scene absent from the string returns false.
            string searchScene = sceneEnum + "|0";
            int index = state.IndexOf(searchScene);
            if (index != -1)
            {
                string replaceScene = sceneEnum + "|1";
                string newState = state.Replace(searchScene, replaceScene);
                SetRaceBonusPointsState(newState);

                return true;
            }
            return false;
        }
    }



    //赛跑教学提示
    public bool GetRaceNewbieTutorial()
    {
        // Defaults to true, so the tutorial shows until SetRaceNewbieTutorial(false) stores 0.
        int iRes = PlayerPrefs.GetInt("RaceNewbieTutorial", 1);
        bool bRes = iRes == 1 ? true : false;
        return bRes;
    }
    
    public void SetRaceNewbieTutorial(bool isNeed)
    {
        int iRes = isNeed ? 1 : 0;
        PlayerPrefs.SetInt("RaceNewbieTutorial", iRes);
        PlayerPrefs.Save();
    }

    /********************* RACE BONUS POINTS  *************************/
    public int GetBonusPoints()
    {
        // Uses its own key with a default of 800, separate from the coin balance.
        return PlayerPrefs.GetInt("RaceBonusPoints", 800);
    }

    public void SaveBonusPoints(int value)
    {
        PlayerPrefs.SetInt("RaceBonusPoints", value);
        PlayerPrefs.Save();
    }
}
