/*
 * Declares an animator state behaviour with no logic of its own.
 */
using UnityEngine;

public class UIInfoHiddenDetector : StateMachineBehaviour
{
    

}
