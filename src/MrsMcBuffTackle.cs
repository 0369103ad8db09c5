/*
 * Animator state script for the boss tackle. On entry it fixes the player's current position as
 * chargeTarget and turns the boss on its y axis according to which side the player is on. Each
 * update then moves the body toward that point at the boss's speed and drops an energy pickup
 * every half second. Each update also sets Charge before phase two or Decision after it, and exit
 * clears both.
 */
using UnityEngine;

public class MrsMcBuffTackle : StateMachineBehaviour
{
    Transform player;
    Rigidbody2D rb;
    Vector2 chargeTarget;
    private MrsMcBuff self;
    float speed;
    public float waitTime;
    private float startWaitTime = 0.5f;
    public GameObject energyPrefab;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = animator.GetComponent<Rigidbody2D>();
        chargeTarget = new Vector2(player.position.x, player.position.y);
        self = animator.GetComponent<MrsMcBuff>();
        speed = self.speed;
        // Yaw 180 is used when the player is to the right, the opposite of the convention in
        // Gunther and Susanne.
        if (rb.transform.position.x < player.position.x)
        {
            rb.transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        if (rb.transform.position.x > player.position.x)
        {
            rb.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        // A pickup drops whenever waitTime has run down, and the timer restarts at 0.5 seconds.
        // waitTime is not reset on entry.
        if (waitTime <= 0)
        {
            waitTime = startWaitTime;
            self.DropLoot(energyPrefab);
        } 
        else
        {
           waitTime -= Time.deltaTime; 
        }
        
        // The step uses fixedDeltaTime even though this runs per animator update. At speed 7 and a
        // 0.02 step, each call moves up to 0.14 units.
        Vector2 newPosition = Vector2.MoveTowards(rb.position, chargeTarget, speed * Time.fixedDeltaTime);
        rb.MovePosition(newPosition);
    
        if (animator.GetBool("Phase2Enter") == false)
        {
            animator.SetTrigger("Charge");
        } else
        {
            animator.SetTrigger("Decision");
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Charge");
        animator.ResetTrigger("Decision");
    }


}
