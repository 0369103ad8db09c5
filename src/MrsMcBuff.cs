/*
 * Boss enemy whose attack patterns run in animator state scripts. This class supplies the stats,
 * the keycard, the projectile setup and contact damage. Start copies maxHealth into health and
 * links the scene's BossHealthbar.
 */
using UnityEngine;

public class MrsMcBuff : Enemy, IDealsDamage
{
    public GameObject keyCard;
    private BossHealthbar healthbar;
    public float maxHealth;
    public float force;
    public GameObject firePoint;
    public GameObject paperplanePrefab;

    public MrsMcBuff()
    {
        damage = 20;
        speed = 7f;
        attackRate = 3f;
        force = 5f;
    }
    
    void Start()
    {
        health = maxHealth;
        healthbar = FindObjectOfType<BossHealthbar>();
        healthbar.SetMaxHealth(maxHealth);
    }
    

    /// <summary>
    /// Overrides Update without calling base, so the base death and loot logic does not run here.
    /// Health is fed to the Animator as BossHealth instead.
    /// </summary>
    protected override void Update()
    {
        animator.SetFloat("BossHealth", health);
        // Sets Phase2Enter on every frame once health is at or below half, for example at 100 of a
        // maxHealth of 200.
        if (health <= (maxHealth / 2))
        {
            animator.SetTrigger("Phase2Enter");
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            DealDamage(collision.GetComponent<Player>());
        }
        
    }

    public void DealDamage(ITakesDamage player)
    {
        if (Time.time >= nextAttackTime)
        {
            player.TakeDamage(damage);
            nextAttackTime = Time.time + 1f / attackRate;
        }
    }

    /// <summary>
    /// Replaces the base TakeDamage, so there is no Hit trigger or log. The boss health bar is
    /// updated instead.
    /// </summary>
    public override void TakeDamage(float damage)
    {
        health = health - damage;
        healthbar.SetHealth(health);
    }
}
