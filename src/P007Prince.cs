/*
 * A prince role that can swap in a random outfit from the template entries whose keys contain
 * Prince_ during Awake. This happens before any Start runs. At start it zeroes the prince's local
 * position and rotation so he sits exactly at his parent's origin on the horse.
 */
using UnityEngine;
using System.Collections.Generic;

public class P007Prince : PrinceRole
{
    public bool NeedRandomDress = true;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        if (NeedRandomDress)
            RandomDress();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // Prince is on horse.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
    }

    public virtual void RandomDress()
    {
        // The count works the same way as for the horse. Starting at 1 and adding one per Prince_
        // key, two keys give 3, and Random.Range(1, 3) picks Prince_1 or Prince_2.
        int mIndex = 1;
        Dictionary<string, PrinceRandomTemplate> pDic = PrinceRandomTemplate.Dic();
        foreach (KeyValuePair<string, PrinceRandomTemplate> pPair in pDic)
        {
            if (pPair.Key.Contains("Prince_"))
                ++mIndex;
        }

        PrinceRandomTemplate pRandom = PrinceRandomTemplate.Tem("Prince_" + Random.Range(1, mIndex));
        // The Clothes string needs at least seven comma-separated entries, loaded in the order
        // hair, shirt, chest, coat, pants, shoes, skin.
        string[] pRes = pRandom.Clothes.Split(',');
        RemoveDress(E_DressUpType.Hair_M);
        RemoveDress(E_DressUpType.Coat_M);
        RemoveDress(E_DressUpType.Pants_M);
        RemoveDress(E_DressUpType.Shoes_M);
        LoadDress(E_DressUpType.Hair_M, pRes[0], pRes[0], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Shirt_M, pRes[1], pRes[1], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Chest_M, pRes[2], pRes[2], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Coat_M, pRes[3], pRes[3], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Pants_M, pRes[4], pRes[4], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Shoes_M, pRes[5], pRes[5], pRandom.LocationAdjust);
        LoadDress(E_DressUpType.Skin_M, pRes[6], pRes[6], pRandom.LocationAdjust);
    }
}
