using UnityEngine;

public class  UIFadeDarkDetector : StateMachineBehaviour
{
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // "isBlack" is set on entry and cleared once the state passes 90% of its clip.
        animator.SetBool("isBlack", true);
    }

    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 0.9f)
        {
            animator.SetBool("isBlack", false);
        }

        
    }
	
}
