using UnityEngine;

public class MessageCompleteDetect : StateMachineBehaviour
{
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // "lock" is set on entering "messagerActive" and cleared only on leaving "messager 0", so
        // it spans both states.
        if (stateInfo.IsName("messagerActive"))
        {
            //set lock true;
            animator.SetBool("lock", true);
        }

    }


    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("messager 0"))
        {
            //set lock false;
            animator.SetBool("lock", false);
        }

    }

}
