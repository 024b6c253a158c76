/*
 * Shows the end-of-race results popup and counts the reward into the player's totals. ShowDialog
 * instantiates the prefab under "UI Root", hands it the game, coin reward, finishing rank and
 * particle objects, then shows it. Setup derives a rank bonus and writes the new bonus total and
 * coins into GameProgressData at once. Both labels then count up from their old values after a
 * one-second delay. When the coin count ends, any particles fly to the bonus label and add an
 * extra bonus, and only then does the return button appear.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class RaceAccountsDialog : PopupBoxBase
{
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public int coinCount;
    [HideInInspector]
    public int rankNumber;
    [HideInInspector]
    public List<GameObject> addParticleList;

    protected GameObject mReturnBtn;
    protected UILabel mCoinCountLabel;
    protected UILabel mBonusCountLabel;

    protected int mBonusCount;




    /// <summary>
    /// The prefab under Resources must carry this component. curGame should be non-null, since
    /// OnButtonClick calls it without a check.
    /// </summary>
    public static void ShowDialog(PMiniGame cur, int _coinCount, int _rankNumber, List<GameObject> _addParticleList)
    {
        GameObject parent = GameObject.Find("UI Root");
        parent = NGUITools.AddChild(parent, Resources.Load("Entities/RaceScene/Prefab/RaceAccountsDialog") as GameObject);
        RaceAccountsDialog script = parent.GetComponent<RaceAccountsDialog>();

        script.curGame = cur;
        script.coinCount = _coinCount;
        script.rankNumber = _rankNumber;
        script.addParticleList = _addParticleList;

        script.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // Rank 1 gives 150, rank 2 gives 100 and rank 3 gives 50. Rank 4 would give 0, and higher
        // ranks a negative bonus.
        mBonusCount = (4 - rankNumber) * 50;

        string[] strSpriteNameArr = new string[]{"hard","normal","easy"}; 

        UISprite rankIconSprite = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RankIcon").GetComponent<UISprite>();
        // Indexes with rankNumber-1, so only ranks 1 to 3 are valid, and rank 1 picks "hard". Any
        // other rank is out of range for the array.
        rankIconSprite.spriteName = strSpriteNameArr[rankNumber-1];


        mReturnBtn = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ReturnBtn");
        // Stays hidden until OnAllAccountFinish, so the player cannot leave mid-count.
        mReturnBtn.SetActive(false);

        mCoinCountLabel = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CoinCountLabel").GetComponent<UILabel>();
        int coinsCountBeforeChange = GameProgressData.Instance.GetCoins();
        int coinsTempCount = 0;
        // The display is capped at 99999 and "N0" adds group separators with no decimals, so
        // 123456 coins shows as 99,999.
        mCoinCountLabel.text = string.Format("{0:N0}", Mathf.Min(99999, coinsCountBeforeChange));

        mBonusCountLabel = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "BonusCountLabel").GetComponent<UILabel>();
        int bonusCountBeforeChange = GameProgressData.Instance.GetBonusPoints();
        int bonusTempCount = 0;
        mBonusCountLabel.text = string.Format("{0:N0}", Mathf.Min(99999, bonusCountBeforeChange));

        // The real totals are stored before any animation runs. The tweens below only drive the
        // labels, shown as the old value plus a counter.
        GameProgressData.Instance.g_RaceBonusPoints = bonusCountBeforeChange + mBonusCount;
        GameProgressData.Instance.ChangeCoins(coinCount);


        // Tweens a captured local counter from 0 to coinCount over 1.5 s. Each update redraws the
        // label as the pre-change coins plus that counter.
        Tween tweenCoins = DOTween.To(
            () => coinsTempCount,
            (temp) => { coinsTempCount = temp; },
            coinCount,
            1.5f);
        tweenCoins.SetDelay(1.0f);
        tweenCoins.OnUpdate(() =>{
            mCoinCountLabel.text = string.Format("{0:N0}", Mathf.Min(99999, coinsCountBeforeChange + coinsTempCount));
        });
        // Only the coin tween triggers the next step. The bonus tween has the same delay and
        // duration, so both labels finish together.
        tweenCoins.OnComplete(()=> {
            OnNormalAccountFinish();
        });


        Tween tweenBonus = DOTween.To(
            () => bonusTempCount,
            (temp) => { bonusTempCount = temp; },
            mBonusCount,
            1.5f);
        tweenBonus.SetDelay(1.0f);
        tweenBonus.OnUpdate(() =>{
            mBonusCountLabel.text = string.Format("{0:N0}", Mathf.Min(99999, bonusCountBeforeChange + bonusTempCount));
        });


    }


    /// <summary>
    /// Loads the P007 scene through "LoadingScene", but only when a game was supplied.
    /// </summary>
    protected void OnGetFreeRewardFinish()
    {
        Debug.Log("XM:OnGetFreeRewardFinish");

        if(curGame!=null)
        {
            curGame.GotoScene(PageNumber.P007.ToString(), "LoadingScene");
        }

    }


    protected void OnNormalAccountFinish()
    {
        // Plays each particle and moves it onto the bonus label over 1 s. The delayed call matches
        // that move. Invoke looks the method up by name, so a rename breaks it silently.
        if(addParticleList.Count>0)
        {
            for (int i = 0; i < addParticleList.Count; i++)
            {
                addParticleList[i].GetComponent<ParticleSystem>().Play();
                addParticleList[i].transform.DOMove(mBonusCountLabel.transform.position, 1.0f);
            }

            Invoke("OnAddOtherAction", 1.0f);
        }
        else
        {
            OnAllAccountFinish();
        }
    }

    protected void OnAddOtherAction()
    {
        for (int i = 0; i < addParticleList.Count; i++)
        {
            addParticleList[i].GetComponent<ParticleSystem>().Stop();
        }


        // Adds 10% of the rank bonus per particle, truncated to int. For example, a bonus of 150
        // with 3 particles adds 45.
        float bonusCountAdd = mBonusCount * 0.1f * addParticleList.Count;
        int bonusCountAddInt = (int)bonusCountAdd;

        int changeCountTemp = 0;
        Tween tweenChangeCount = DOTween.To(
            () => changeCountTemp,
            (temp) => { changeCountTemp = temp; },
            bonusCountAddInt,
            0.8f);
        tweenChangeCount.OnUpdate(() =>{
            // g_RaceBonusPoints already includes the rank bonus here, so the label continues from
            // where the first bonus count stopped.
            mBonusCountLabel.text = string.Format("{0:N0}", Mathf.Min(99999, GameProgressData.Instance.g_RaceBonusPoints + changeCountTemp));
        });
        tweenChangeCount.OnComplete(()=> {
            // The extra bonus reaches the stored total only when its count completes.
            GameProgressData.Instance.g_RaceBonusPoints = GameProgressData.Instance.g_RaceBonusPoints + bonusCountAddInt;
            OnAllAccountFinish();
        });
    }

    protected void OnAllAccountFinish()
    {
        mReturnBtn.SetActive(true);
        GameProgressData.Instance.SetRaceBonusPointsState(string.Empty);
    }

    public void OnButtonClick()
    {
        // UIButton.current is the NGUI button that raised this click; only "ReturnBtn" is handled.
        string btnName = UIButton.current.name;
        if (btnName == "ReturnBtn")
        {
            WJUtils.UmengEvent("gameFinish_free", PageNumber.P007.ToString());
            curGame.GotoScene(PageNumber.MainScene.ToString(), "LoadingScene");
        }
    }





}
