/*
 * Animator state script for the boss's shooting attack. Each wave is a ring of eight paper planes:
 * one aimed at the player and seven more at 45 degree steps around it. A ring is fired on entry
 * and then every startWaitTime seconds while the state runs. Each wave fired in OnStateUpdate
 * raises the animator's BulletWaveCount, and exit resets it to zero. The prefab, fire point and
 * force are copied from the MrsMcBuff component on entry.
 */
using UnityEngine;

public class MrsMcBuffShoot : StateMachineBehaviour
{
    float force;
    Transform player;
    Vector2 shootingDirection;
    Rigidbody2D rb;
    private MrsMcBuff self;
    public float waitTime;
    private float startWaitTime = 0.3f;
    GameObject paperplanePrefab;
    GameObject firePoint;
    
    
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        self = animator.GetComponent<MrsMcBuff>();
        paperplanePrefab = self.paperplanePrefab;
        firePoint = self.firePoint;
        force = self.force;
        // The next wave follows the ring fired on entry after startWaitTime.
        waitTime = startWaitTime;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = animator.GetComponent<Rigidbody2D>();
        shootingDirection = ((Vector2)player.transform.position - rb.position).normalized;
        // Atan2 gives the angle from +x. Subtracting 90 turns it into a z rotation for a fire
        // point whose up axis points forward, so a player straight to the right gives -90.
        float rotationZ = Mathf.Atan2(shootingDirection.y, shootingDirection.x) * Mathf.Rad2Deg - 90f;
        self.firePoint.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
        GameObject projectile = Instantiate(paperplanePrefab, firePoint.transform.position, firePoint.transform.rotation);
        // An impulse changes the plane's velocity at once by force divided by its mass, along the
        // aim.
        projectile.GetComponent<Rigidbody2D>().AddForce(shootingDirection * force, ForceMode2D.Impulse);

        for (int i = 1; i <= 7; i++)
        {
            // ir * Vector2.up is the up axis turned a further i*45 degrees. With i from 1 to 7,
            // the eight shots cover the full circle evenly.
            Quaternion ir = Quaternion.Euler(0.0f, 0.0f, rotationZ + i * 45f);
            GameObject iprojectile = Instantiate(paperplanePrefab, firePoint.transform.position, ir);
            iprojectile.GetComponent<Rigidbody2D>().AddForce(ir * Vector2.up * force, ForceMode2D.Impulse);
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (waitTime <= 0)
        {
            waitTime = startWaitTime;
            shootingDirection = ((Vector2)player.transform.position - rb.position).normalized;
            float rotationZ = Mathf.Atan2(shootingDirection.y, shootingDirection.x) * Mathf.Rad2Deg - 90f;
            self.firePoint.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
            GameObject projectile = Instantiate(paperplanePrefab, firePoint.transform.position, firePoint.transform.rotation);
            projectile.GetComponent<Rigidbody2D>().AddForce(shootingDirection * force, ForceMode2D.Impulse);
            for (int i = 1; i <= 7; i++)
            {
                Quaternion ir = Quaternion.Euler(0.0f, 0.0f, rotationZ + i * 45f);
                GameObject iprojectile = Instantiate(paperplanePrefab, firePoint.transform.position, ir);
                iprojectile.GetComponent<Rigidbody2D>().AddForce(ir * Vector2.up * force, ForceMode2D.Impulse);
            }
            // Only waves fired here are counted; the ring fired on entry is not.
            animator.SetInteger("BulletWaveCount", animator.GetInteger("BulletWaveCount") + 1);
        }
        else
        {
           waitTime -= Time.deltaTime; 
        }
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("BulletWaveCount", 0);

    }


}
