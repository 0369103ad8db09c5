/*
 * Animator state script for the boss charge state. It fires the Tackle trigger whenever waitTime
 * has run down to zero, then re-arms waitTime to startWaitTime. waitTime is not reset on entry, so
 * a later visit resumes the countdown where the last one left off. Leaving the state clears any
 * pending Tackle trigger.
 */
using UnityEngine;

public class MrsMcBuffCharge : StateMachineBehaviour
{
    Transform player;
    Rigidbody2D rb;
    public float startWaitTime;
    float waitTime;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = animator.GetComponent<Rigidbody2D>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (waitTime <= 0)
        {
            waitTime = startWaitTime;
            animator.SetTrigger("Tackle");
        }
        else
        {
           waitTime -= Time.deltaTime; 
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Tackle");
    }


}
