using UnityEngine;

/// <summary>
/// Flies for range seconds; on touching a collider tagged target it deals its damage there and is removed.
/// </summary>
public class Projectile : MonoBehaviour
{
    public float damage;
    public string target;
    public float range;

    void Start()
    {
        Destroy(gameObject, range);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(target))
        {
            collision.GetComponent<ITakesDamage>().TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
