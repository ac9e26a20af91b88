/*
 * On entering its animator state, resets the State integer parameter to zero.
 */
using UnityEngine;

public class MeleeAtk : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetInteger("State",0);
	}
}
