using UnityEngine;

/// <summary>
/// Klasse CeovanniChase
/// Verfolgt den Spieler über den Pathfinder.
/// </summary>
public class CeovanniChase : StateMachineBehaviour
{
    private Ceovanni self;
    private Rigidbody2D rb;

    public float startWaitTime;
    /// <summary>
    /// Starts at 0 and is not reset on entry, so the first update ever fires Shout; later entries
    /// resume the stored countdown.
    /// </summary>
    private float waitTime;


    /// <summary>
    /// Beim Starten des Zustands.
    /// Referenz auf Ceovannis Rigidbody und Code.
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        self = animator.GetComponent<Ceovanni>();
        rb = animator.GetComponent<Rigidbody2D>();


    }


    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Ceovanni resets currentWaypoint to 0 whenever a new path arrives; past the last waypoint
        // the chase waits for it.
        if (self.path != null && self.currentWaypoint < self.path.vectorPath.Count)
        {
            //Wird ein Path gefunden wird dorthin gebewegt.
            Vector2 velocity = ((Vector2)self.path.vectorPath[self.currentWaypoint] - rb.position) * self.speed;

            // Velocity grows with distance to the waypoint: 2 units away at speed 1.3 gives 2.6,
            // slowing on approach.
            rb.velocity = velocity;

            //Ist der WayPoint nah genug an Ceovanni soll der Nächste genommen werden.
            if (Vector2.Distance(rb.position, self.path.vectorPath[self.currentWaypoint]) < self.nextWaypointDistance)
            {
                self.currentWaypoint++;
            }
        }

        //Sobald wie die Variable waitTime auf 0 fällt.
        if(waitTime <= 0)
        {
            //Wird rücksetzen die Variable auf StartWert.
            waitTime = startWaitTime;

            // Tigger den CallSecurity-Zustand.
            animator.SetTrigger("Shout");

        } else
        {
            waitTime -= Time.deltaTime;
        }

    }


    /// <summary>
    /// Beim Verlassen des Zustandes.
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateInfo"></param>
    /// <param name="layerIndex"></param>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //Cevanni darf nicht weitergehen im nächsten Zustand.
        rb.velocity = Vector2.zero;
        //Griffbereitschaft des Triggers zurücksetzen.
        animator.ResetTrigger("Shout");

    }
}
