/*
 * Handles the player's input and hits. Space fires and B throws a bottle, both along the facing
 * direction that PlayerMovement keeps and both paying from the shared PlayerStats instance. Enemy
 * projectiles reach TakeDamage through ITakesDamage, and LockMovement sets the flag that
 * PlayerMovement checks before moving.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player: takes damage, picks up what it touches, fires with Space and throws beer with B.
/// </summary>
public class Player : MonoBehaviour, ITakesDamage
{
    public GameObject projectilePrefab;
    public float force = 20f;
    public float shotEnergy = 5f;
    public float throwDistance = 1.5f;
    public bool movementIsLocked;

    private PlayerMovement movement;

    void Start()
    {
        movement = GetComponent<PlayerMovement>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Shoot();
        }

        if (Input.GetKeyDown(KeyCode.B) && PlayerStats.instance.sixpack.counter > 0)
        {
            PlayerStats.instance.sixpack.counter--;
            // The bottle lands throwDistance along the facing; facing down, that is 1.5 units
            // below the player.
            Instantiate(PlayerStats.instance.sixpack.beerBottlePrefab, transform.position + (Vector3)(movement.lookDirection * throwDistance), Quaternion.identity);
        }
    }

    // Each shot spends shotEnergy; without enough energy nothing is fired.
    void Shoot()
    {
        if (PlayerStats.instance.energy < shotEnergy)
        {
            return;
        }

        // A negative refill spends energy; from a full 100, twenty shots of 5 bring it to 0.
        PlayerStats.instance.RefillEnergy(-shotEnergy);
        Vector2 direction = movement.lookDirection;
        // Subtracting 90 turns an upward-pointing sprite toward the shot, so facing right gives
        // -90°.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
        GameObject projectile = Instantiate(projectilePrefab, transform.position, Quaternion.Euler(0f, 0f, angle));
        projectile.GetComponent<Rigidbody2D>().AddForce(direction * force, ForceMode2D.Impulse);
    }

    public void TakeDamage(float damage)
    {
        PlayerStats.instance.health -= damage;

        // Health is not clamped and may go below zero; at zero or below, the Death scene loads.
        if (PlayerStats.instance.health <= 0)
        {
            PlayerStats.instance.isAlive = false;
            SceneManager.LoadScene("Death");
        }
    }

    public void LockMovement(float seconds)
    {
        StartCoroutine(Lock(seconds));
    }

    IEnumerator Lock(float seconds)
    {
        movementIsLocked = true;
        yield return new WaitForSeconds(seconds);
        movementIsLocked = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Interactable interactable = collision.GetComponent<Interactable>();
        if (interactable != null)
        {
            interactable.Interact(this);
        }
    }
}
