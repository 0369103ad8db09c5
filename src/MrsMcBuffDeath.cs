/*
 * On entering the death state, clears the Death flag, drops the keycard and destroys the MrsMcBuff
 * component after two seconds.
 */
using UnityEngine;

public class MrsMcBuffDeath : StateMachineBehaviour
{
    MrsMcBuff self;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Death", false);
        self = animator.GetComponent<MrsMcBuff>();
        self.DropLoot(self.keyCard);
        Destroy(self, 2f);
    }
    
}
