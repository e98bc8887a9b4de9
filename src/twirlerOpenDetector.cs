/*
 * On entering a state, sets the animator's isOpen flag true for the twirler state and false for
 * twirler 0; other states leave the flag unchanged.
 */
using UnityEngine;

public class twirlerOpenDetector : StateMachineBehaviour
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("twirler")){
         animator.SetBool("isOpen", true);
        }
        if(stateInfo.IsName("twirler 0")){
         animator.SetBool("isOpen", false);
        }
    }
}
