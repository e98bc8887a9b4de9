using UnityEngine;

/// <summary>
/// Flags the door open near the end of the state and clears it on leaving.
/// </summary>
public class shipDoorOpenDetect : StateMachineBehaviour {
	
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Set every frame after 90 percent, not only once.
		if ( stateInfo.normalizedTime > 0.9f) {
			animator.SetBool("doorOpenNow", true);
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool("doorOpenNow", false);
	}
}
