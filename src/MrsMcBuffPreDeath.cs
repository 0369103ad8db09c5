/*
 * On entering the pre-death state, disables the boss's circle collider, drops the keycard at its
 * position and destroys the whole boss object four seconds later.
 */
using UnityEngine;

public class MrsMcBuffPreDeath : StateMachineBehaviour
{
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        MrsMcBuff self = animator.GetComponent<MrsMcBuff>();
        self.GetComponent<CircleCollider2D>().enabled = false;
        self.DropLoot(self.keyCard);
        Destroy(self.gameObject, 4f);
    }
    
}
