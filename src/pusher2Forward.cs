/*
 * Sets "forward" true while the attached state plays and false when it exits; pusher2Controller
 * reads this value.
 */
using UnityEngine;

public class pusher2Forward : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool("forward", true);

		}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool("forward", false);

		}
	}
