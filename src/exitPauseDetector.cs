using UnityEngine;

public class exitPauseDetector : StateMachineBehaviour
{
    // OnStateExit is called before OnStateEnter when transitioning from one state to another
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Hiding the object on leaving the state means the pause animation must run to its exit
        // before the panel disappears.
        animator.gameObject.SetActive(false);
    }
}
