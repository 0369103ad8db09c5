/*
 * Base for ranged enemies. Aim turns firePoint so that its up axis points at the target. Shoot
 * spawns the prefab there and pushes it along that axis with an impulse of force, but only while
 * the player is alive.
 */
using UnityEngine;

public abstract class ShootingEnemy : Enemy
{
    public GameObject firePoint;
    public float force;
    public GameObject prefab;
    public Vector2 directionToTargetPlayer;
    public float distanceToPlayer;

    protected override void Update()
    {
        base.Update();
        
    }

    public void Shoot()
    {
        if (PlayerStats.instance.isAlive == true)
        {
            GameObject projectile = Instantiate(prefab, firePoint.transform.position, firePoint.transform.rotation);
            projectile.GetComponent<Rigidbody2D>().AddForce(firePoint.transform.up * force, ForceMode2D.Impulse);
        }
        
    }

    public void Aim()
    {
        // Needs a non-null targetPlayer. The -90 offset maps the Atan2 angle, measured from +x,
        // onto the up axis.
        directionToTargetPlayer = targetPlayer.position - firePoint.transform.position;
        float rotationZ = Mathf.Atan2(directionToTargetPlayer.y, directionToTargetPlayer.x) * Mathf.Rad2Deg - 90f;
        firePoint.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
  
    }

}
