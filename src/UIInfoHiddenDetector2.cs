/*
 * Clears the animator's "hidden" bool on entering the state it is attached to.
 */
using UnityEngine;

public class UIInfoHiddenDetector2 : StateMachineBehaviour
{

  
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      
        animator.SetBool("hidden", false);
    }

}
