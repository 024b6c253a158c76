/*
 * Resets the animator's "ClickAni" integer to 0 whenever a state named "aniIdle" is entered.
 */
using UnityEngine;

public class P005AnimatorStateMachine : StateMachineBehaviour {

    public P005AnimatorStateMachine()
    {
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("aniIdle"))
        {
            animator.SetInteger("ClickAni", 0);
        }
    }
}
