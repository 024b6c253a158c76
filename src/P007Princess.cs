/*
 * Sets up a princess model used as a race rider. On start it can draw a random outfit from the
 * Princess entries of PrinceRandomTemplate, turns off the cloth spring physics and shows or hides
 * the shoes. When riding, it removes that physics and makes the parent P007Horse, or else
 * P006Horse, hide its saddle. It can then hide make-up, bracelets and some body materials, and it
 * snaps itself to its parent's origin.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;


public class P007Princess : PrincessRole
{
    public bool NeedShowLeg = false;
    public bool NeedRandomDress = true;
    /// <summary>
    /// Read only in SuperStart: when true, the cloth spring physics is destroyed and the parent
    /// horse hides its saddle.
    /// </summary>
    public bool OnHorse = true;
    public bool NeedHide = true;

	protected override void SuperStart ()
	{
		base.SuperStart ();

		if(NeedRandomDress)
        {
            RandomDress();
        }

		// Cancels any pending Invoke of ChangeHair on this component, so it cannot replace the
		// hair chosen above.
		CancelInvoke("ChangeHair");

		if(mClothObj)
		{
            mClothObj.GetComponent<SpringSkeleton>().SetEnable(false);

            mLocationMaterialsObject[E_DressUpType.Shoes].SetActive(NeedShowLeg);

            // 身为赛跑者 必须屈身在马身上
            if(OnHorse)
            {
                // 不需要下裙子的带裙子脚带物理运算的物件
                Destroy(mClothObj.GetComponent<SpringSkeleton>());

                // P007Horse is tried first; the P006Horse branch runs only when no P007Horse is
                // found up the parent chain.
                P007Horse mCurHorse = GetComponentInParent<P007Horse>();
                if(mCurHorse)
                {
                    mCurHorse.OnHorse = false;
                    mCurHorse.HideSaddle();
                }
                else
                {
                    P006Horse pendentHorse = GetComponentInParent<P006Horse>();
                    if(pendentHorse)
                    {
                        pendentHorse.OnHorse = false;
                        pendentHorse.HideSaddle();
                    }
                }
            }
		}

        if (NeedHide)
        {
            // 光和脸上的部分隐藏
            HideNeedless();
        }

        // Reset last so the rider sits at its parent's origin with no rotation, whatever the
        // prefab stored.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Empty override, as is SaveIsHairState: neither state is stored for this role.
	/// </summary>
	protected override void SaveDressedDressState (bool dressed)
	{
		
	}

	protected override void SaveIsHairState (bool isHair)
	{
		
	}

	public virtual void RandomDress()
	{
		// Starts at 1 because the int Random.Range upper bound is exclusive. Example: three keys
		// containing Princess give total 4 and draws of Princess_1 to Princess_3.
		int total=1;

        Dictionary<string, PrinceRandomTemplate> dic = PrinceRandomTemplate.Dic();

        foreach (KeyValuePair<string, PrinceRandomTemplate> ele in dic)
        {
            if (ele.Key.Contains("Princess"))
            {
                total++;
            }
        }

        PrinceRandomTemplate mRandomTemplate = PrinceRandomTemplate.Tem(new object[] { "Princess_" + UnityEngine.Random.Range(1, total) });

        string[] tmp = mRandomTemplate.Clothes.Split('$');
        if (mRandomTemplate.Type == "Dress")
        {
            RemoveDress(E_DressUpType.Dress);
            LoadDress(E_DressUpType.Dress, tmp[0], tmp[0], mRandomTemplate.LocationAdjust);
        }
        else
        {
            // Clothes splits on '$' into outfit and head parts; a non-Dress outfit needs four
            // comma-separated names in the order shirt, coat, pants, shoes.
            string[] subtmp = tmp[0].Split(',');
            RemoveDress(E_DressUpType.PrincessCoat);
            RemoveDress(E_DressUpType.PrincessPants);
            RemoveDress(E_DressUpType.PrincessShirt);
            RemoveDress(E_DressUpType.Shoes);

            LoadDress(E_DressUpType.PrincessShirt, subtmp[0], subtmp[0], mRandomTemplate.LocationAdjust);
            LoadDress(E_DressUpType.PrincessCoat, subtmp[1], subtmp[1], mRandomTemplate.LocationAdjust);
            LoadDress(E_DressUpType.PrincessPants, subtmp[2], subtmp[2], mRandomTemplate.LocationAdjust);
            LoadDress(E_DressUpType.Shoes, subtmp[3], subtmp[3], mRandomTemplate.LocationAdjust);
        }

        // The head part needs two comma-separated names: if the second contains hat it fills the
        // Crown slot and the hair is kept, otherwise the first name replaces the hair.
        tmp = tmp[1].Split(',');
        if (tmp[1].Contains("hat"))
        {
            RemoveDress(E_DressUpType.Crown);
            LoadDress(E_DressUpType.Crown, tmp[1], tmp[1], mRandomTemplate.LocationAdjust);
        }
        else
        {
            RemoveDress(E_DressUpType.Hair);
            LoadDress(E_DressUpType.Hair, tmp[0], tmp[0], mRandomTemplate.LocationAdjust);
        }
		
	}

    public void HideNeedless()
    {
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_L").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_R").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_L").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_R").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_L").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_R").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "lipstick").SetActive(false);

        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bracelet_L").SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bracelet_R").SetActive(false);

        // body.materials returns a copy, so the edited array is assigned back below; the mesh
        // needs at least six material slots.
        SkinnedMeshRenderer body = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess_01").GetComponent <SkinnedMeshRenderer>();
        Material[] mats = body.materials;
        Material mat = Resources.Load<Material>("Entities/Character/Materials/Transparent_m");

        mats[2] = mat;
        mats[3] = mat;
        mats[4] = mat;
        mats[5] = mat;
        body.materials = mats;
    }
}
