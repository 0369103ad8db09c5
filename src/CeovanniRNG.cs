/*
 * Sets an animator float RNG to 0.3 on entry, replaces it with a random value from 0 to 1 once a
 * 2-second timer runs out, and clears Phase2Enter on exit.
 */
using UnityEngine;

/// <summary>
/// Class CeovanniRNG
/// RNG Instanzierung von einer neuen Zufallszahl.  
/// </summary>
public class CeovanniRNG : StateMachineBehaviour
{
    private float startWaitTime = 2;
    private float waitTime;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetFloat("RNG", 0.3f);

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (waitTime <= 0)
        {
            waitTime = startWaitTime;
            // Draws only while RNG still holds 0.3, so later timer expiries leave it unchanged
            // until the next entry.
            while(animator.GetFloat("RNG") == 0.3f)
            {
                animator.SetFloat("RNG", UnityEngine.Random.Range(0f, 1f));
            }
            

        }
        else
        {
            waitTime -= Time.deltaTime;
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.SetBool("Phase2Enter", false);
    }
}
