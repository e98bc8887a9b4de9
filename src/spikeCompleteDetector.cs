using UnityEngine;

public class spikeCompleteDetector : StateMachineBehaviour {

 // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       // Flags "complete" once the state has played through once, so the ramp script can
       // deactivate the spike.
       if(stateInfo.normalizedTime >= 1){
           animator.SetBool("complete", true);
       }
    }
}
