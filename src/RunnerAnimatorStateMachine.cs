/// <summary>
/// Sets the integer State to 1 each time the run blend state is entered.
/// </summary>
public class RunnerAnimatorStateMachine : UnityEngine.StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (stateInfo.IsName("aniBlendRun"))
        {
            animator.SetInteger("State", 1);
        }
	}
}
