/*
 * Turns animator state entries and exits into onAniCallBack events for the horse training flow. A
 * state name ending in _a is reported as a success of that move and one ending in _b as a failure,
 * with the suffix dropped from the reported name. allSalute marks the end of training, while
 * aniReadyIdle and aniRun mark the start and end of the ready phase. SetAnimatorByParam sets an
 * integer parameter and can refuse while a state of that name is playing on layer 0.
 */
using UnityEngine;

public class P006AnimatorStateMachine : StateMachineBehaviour
{
    public enum E_P006HorseAniType
    {
        eNone,
        eTrainingReadyBegin,//准备阶段动画开始
        eTrainingReadyEnd,//准备阶段动画结束
        eTrainingFailureBegin,//单个动作失败动画开始
        eTrainingFailureEnd,//单个动作失败动画结束
        eTrainingSuccessBegin,//单个动作成功动画开始
        eTrainingSuccessEnd,//单个动作成功动画结束
        eTrainingFinishBegin,//训练阶段结束动画开始
        eTrainingFinishEnd//训练阶段结束动画结束
    }
    /// <summary>
    /// Receives the phase and the move name shared by the move's _a and _b states, such as
    /// aniHurdles.
    /// </summary>
    public delegate void AniCallBack(E_P006HorseAniType aniType, string animatorState);
    protected TrainerEntity mTrainerEntity;

    public event AniCallBack onAniCallBack;

    /// <summary>
    /// Entering aniReadyIdle begins the ready phase and entering aniRun ends it; states not listed
    /// here raise nothing.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("aniHurdles_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessBegin, "aniHurdles");
        }
        else if (stateInfo.IsName("aniTabbing_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessBegin, "aniTabbing");
        }
        else if (stateInfo.IsName("aniTurn_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessBegin, "aniTurn");
        }
        else if (stateInfo.IsName("aniHurdles_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureBegin, "aniHurdles");
        }
        else if (stateInfo.IsName("aniTabbing_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureBegin, "aniTabbing");
        }
        else if (stateInfo.IsName("aniTurn_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureBegin, "aniTurn");
        }
        else if(stateInfo.IsName("allSalute"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFinishBegin, "allSalute");
        }
        else if(stateInfo.IsName("aniRun"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingReadyEnd, "aniRun");
        }
        else if(stateInfo.IsName("aniReadyIdle"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingReadyBegin, "aniReadyIdle");
        }
    }

    /// <summary>
    /// Only the move and salute states report on exit; aniRun and aniReadyIdle report only on
    /// entry.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("aniHurdles_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessEnd, "aniHurdles");
        }
        else if (stateInfo.IsName("aniTabbing_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessEnd, "aniTabbing");
        }
        else if (stateInfo.IsName("aniTurn_a"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingSuccessEnd, "aniTurn");
        }
        else if (stateInfo.IsName("aniHurdles_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureEnd, "aniHurdles");
        }
        else if (stateInfo.IsName("aniTabbing_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureEnd, "aniTabbing");
        }
        else if (stateInfo.IsName("aniTurn_b"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFailureEnd, "aniTurn");
        }
        else if (stateInfo.IsName("allSalute"))
        {
            onAniCallBack(E_P006HorseAniType.eTrainingFinishEnd, "allSalute");
        }
    }

    /// <summary>
    /// Returns true only when the parameter was written. It returns false for a null animator, or
    /// when canOverplay is false and GameUtils.IsPlaying finds name playing on layer 0.
    /// </summary>
    public bool SetAnimatorByParam(Animator animator, string name, int value, bool canOverplay = true)
    {
        if (animator != null)
        {
            if (!canOverplay && GameUtils.IsPlaying(animator, name, 0))
            {
                return false;
            }
            animator.SetInteger(name, value);
            return true;
        }
        return false;
    }
    
    public void SetTrainerEntity(TrainerEntity trainerEntity)
    {
        mTrainerEntity = trainerEntity;
    }
}
