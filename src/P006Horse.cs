/*
 * Sets up the horse model for the training scene. On awake it dresses the horse from the P006_02
 * template and shows or hides the saddle according to OnHorse, and MovementAnimationEnable
 * switches spline motion on the parent TrainerEntity.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class P006Horse : HorseRole
{
    /// <summary>
    /// Read by HideSaddle; P006Princess sets it to false when she sits on this horse.
    /// </summary>
    public bool OnHorse = true;
    protected override void SuperAwake()
    {
        base.SuperAwake();
        HorseDress();
        HideSaddle();
    }

    /// <summary>
    /// A value of 0 stops the parent's spline motion and any other value starts it; the parent
    /// object must carry a TrainerEntity.
    /// </summary>
    protected void MovementAnimationEnable(int isEnable)
    {
        TrainerEntity trainerEntity = this.gameObject.transform.parent.gameObject.GetComponent<TrainerEntity>();

            if (isEnable == 0)
            {
                trainerEntity.SetSplineMotion(false);
            }
            else
            {

                trainerEntity.SetSplineMotion(true);
            }
        
    }

    public virtual void HorseDress()
    {
        int randHorseId = 1;
        Dictionary<string, PrinceRandomTemplate> dicPrinceTem = PrinceRandomTemplate.Dic();
        foreach (KeyValuePair<string, PrinceRandomTemplate> item in dicPrinceTem)
        {
            if (item.Key.Contains("Horse"))
            {
                randHorseId ++;
            }
        }
        PrinceRandomTemplate prt = PrinceRandomTemplate.Tem("P006_02");

        // Clothes is comma-separated and needs at least five entries, in order: skin, coat, mane,
        // tail, head decoration.
        string[] cloths = prt.Clothes.Split(',');

        RemoveDress(E_DressUpType.HorseSkin);// 基体
        RemoveDress(E_DressUpType.HorseCoat);// 纹理
        RemoveDress(E_DressUpType.Mane); //鬃毛 
        RemoveDress(E_DressUpType.Horsetail); //尾巴 
        RemoveDress(E_DressUpType.Head); // 装饰
        // Leg and Tattoo are removed but nothing is loaded for them, so both stay empty.
        RemoveDress(E_DressUpType.Leg); //腿饰
        RemoveDress(E_DressUpType.Tattoo); //纹身
        LoadDress(E_DressUpType.HorseSkin, cloths[0], cloths[0], prt.LocationAdjust);
        LoadDress(E_DressUpType.HorseCoat, cloths[1], cloths[1], prt.LocationAdjust);
        LoadDress(E_DressUpType.Mane, cloths[2], cloths[2], prt.LocationAdjust);
        LoadDress(E_DressUpType.Horsetail, cloths[3], cloths[3], prt.LocationAdjust);
        LoadDress(E_DressUpType.Head, cloths[4], cloths[4], prt.LocationAdjust);
    }

    public void HideSaddle()
    {
        // Despite the method's name, the saddle is shown when OnHorse is true and hidden when it
        // is false.
        if (mSaddle)
        {
            mSaddle.SetActive(OnHorse);
        }
    }
}
