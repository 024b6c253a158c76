/*
 * A horse role that, once its base start-up has run, can put on a random set of horse dress items
 * taken from the Horse entries of the template table. It also shows or hides the saddle depending
 * on whether a rider sits on the horse, and it can hide every Leg dress item.
 */
using UnityEngine;
using System.Collections.Generic;

public class P007Horse : HorseRole
{
    public bool NeedRandomDress = true;
    public bool OnHorse = true;
    public bool NeedHide = true;

    protected override void SuperStart()
    {
        base.SuperStart();
        
        if (NeedRandomDress)
            RandomDress();

        HideSaddle();
        if (NeedHide)
            HideNeedless();
    }

    public virtual void RandomDress()
    {
        // Counts the template keys that contain Horse, starting from 1. With three such keys the
        // count is 4, and Random.Range(1, 4) on integers picks 1 to 3, so the name looked up is
        // Horse_1 to Horse_3.
        int mIndex = 1;
        Dictionary<string, PrinceRandomTemplate> pDic = PrinceRandomTemplate.Dic();
        foreach (KeyValuePair<string, PrinceRandomTemplate> pPair in pDic)
        {
            if (pPair.Key.Contains("Horse"))
                ++mIndex;
        }

        PrinceRandomTemplate pRandom = PrinceRandomTemplate.Tem("Horse_" + Random.Range(1, mIndex));
        // Clothes is a comma-separated list of at least five entries in the order skin, coat,
        // mane, tail, head. Each entry is passed as both name arguments of LoadDress.
        string[] pRes = pRandom.Clothes.Split(',');
        RemoveDress(E_DressUpType.HorseSkin);
        RemoveDress(E_DressUpType.HorseCoat);
        RemoveDress(E_DressUpType.Mane);
        RemoveDress(E_DressUpType.Horsetail);
        RemoveDress(E_DressUpType.Head);
        LoadDress(E_DressUpType.HorseSkin, pRes[0], pRes[0], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.HorseCoat, pRes[1], pRes[1], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Mane, pRes[2], pRes[2], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Horsetail, pRes[3], pRes[3], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Head, pRes[4], pRes[4], pRandom.LocationAdjust);
    }

    public void HideSaddle()
    {
        // The saddle is optional; when it exists, it is visible only while OnHorse is true.
        if (mSaddle)
            mSaddle.SetActive(OnHorse);
    }

    public void HideNeedless()
    {
        for (int i = 0; i < mDressUpDic[E_DressUpType.Leg].Count; ++i)
        {
            mDressUpDic[E_DressUpType.Leg][i].SetActive(false);
        }
    }
}
