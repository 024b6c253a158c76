/*
 * Resets the animator integer "mainpagestate" to 0 whenever a state named "aniIdle" is entered.
 */
using UnityEngine;

/// <summary>
/// 动画状态
/// </summary>
public class MainPageAnimatorStateMachine : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("aniIdle"))
		{
			animator.SetInteger("mainpagestate", 0);
		}
	}
}
