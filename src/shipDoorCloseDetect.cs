using UnityEngine;

/// <summary>
/// Sets doorClose once the state passes 6 percent of its play time.
/// </summary>
public class shipDoorCloseDetect : StateMachineBehaviour {

	/// <summary>
	/// The flag stays set across later entries of the state, so it fires only once per behaviour
	/// instance.
	/// </summary>
	bool closeOnce;
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if ( stateInfo.normalizedTime >  0.06f && !closeOnce) {
			animator.SetBool("doorClose", true);
			closeOnce = true;
		}
	}
}
