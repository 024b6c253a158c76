/*
 * Dresses the rider for the training scene from the P006_01 template and adapts her to the horse.
 * Her shoes are hidden, the cloth's SpringSkeleton is removed while OnHorse is set, and the parent
 * horse (P007Horse, or else P006Horse) is told to hide its saddle. SuperStart snaps her to the
 * parent's origin, and the two Save overrides are left empty, so dress and hair state is not saved
 * here.
 */
using UnityEngine;
using System;
using TORVILOR;


public class P006Princess : PrincessRole
{
    public bool OnHorse = true;
    protected override void SuperAwake()
    {
        base.SuperAwake();
        PrincessDress();
        // Cancels any pending Invoke of ChangeHair on this component.
        CancelInvoke("ChangeHair");
        if (mClothObj != null)
        {
            // The shoes are hidden after PrincessDress has loaded them.
            mLocationMaterialsObject[E_DressUpType.Shoes].SetActive(false);

            if (OnHorse)
            {
                Destroy(mClothObj.GetComponent<SpringSkeleton>());
            }
            // P007Horse is tried first; P006Horse is used only when no P007Horse is found among
            // the parents.
            P007Horse p007Horse = GetComponentInParent<P007Horse>();
            if (p007Horse)
            {
                p007Horse.OnHorse = false;
                p007Horse.HideSaddle();
            }
            else
            {
                P006Horse p006Horse = GetComponentInParent<P006Horse>();
                if (p006Horse)
                {
                    p006Horse.OnHorse = false;
                    p006Horse.HideSaddle();
                }
            }
        };
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
    }
    
    protected override void SaveDressedDressState(bool dressed)
    {
    }

    protected override void SaveIsHairState(bool isHair)
    {

    }

    public virtual void PrincessDress()
    {
        PrinceRandomTemplate prt = PrinceRandomTemplate.Tem("P006_01");
        // Clothes has two parts separated by $: the outfit, then a comma list whose first entry is
        // hair and whose second is headwear.
        string[] cloths = prt.Clothes.Split('$');
        if (prt.Type == "Dress")
        {
            RemoveDress(E_DressUpType.Dress);
            LoadDress(E_DressUpType.Dress, cloths[0], cloths[0], prt.LocationAdjust);
        }
        else
        {
            // An outfit that is not of type Dress needs four comma-separated entries: shirt, coat,
            // pants, shoes.
            string[] cloths2 = cloths[0].Split(',');
            LoadDress(E_DressUpType.PrincessShirt, cloths2[0], cloths2[0], prt.LocationAdjust);
            LoadDress(E_DressUpType.PrincessCoat, cloths2[1], cloths2[1], prt.LocationAdjust);
            LoadDress(E_DressUpType.PrincessPants, cloths2[2], cloths2[2], prt.LocationAdjust);
            LoadDress(E_DressUpType.Shoes, cloths2[3], cloths2[3], prt.LocationAdjust);
        }
        string[] cloths3 = cloths[1].Split(',');

        // A second entry containing hat loads a crown in place of the hair; otherwise the first
        // entry is loaded as hair. Either way, the second part needs at least two entries.
        if (cloths3[1].Contains("hat"))
        {
            RemoveDress(E_DressUpType.Crown);
            LoadDress(E_DressUpType.Crown, cloths3[1], cloths3[1], prt.LocationAdjust);
        }
        else
        {
            RemoveDress(E_DressUpType.Hair);
            LoadDress(E_DressUpType.Hair, cloths3[0], cloths3[0], prt.LocationAdjust);
        }
        LoadDefaultDress(E_DressUpType.Skin);
        RemoveDress(E_DressUpType.Makeup);
    }
}
