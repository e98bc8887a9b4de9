/*
 * Mirrors the state this behaviour sits on into the Animator's "isUp" bool: true on entry and
 * false on exit, which elevatorController reads.
 */
using UnityEngine;


public class elevatorDetect : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool("isUp",true);
	}
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool("isUp",false);
	}
}
