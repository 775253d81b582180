/*
 * Animator state behaviour that adds nothing to its base class.
 */
using UnityEngine;

public class walkleft : StateMachineBehaviour
{
}
