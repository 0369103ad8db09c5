using UnityEngine;

/// <summary>
/// Moves the player's body by the Horizontal and Vertical axes, except while the player is locked.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;
    public Vector2 lookDirection = Vector2.down;

    private Rigidbody2D rb;
    private Player player;
    private Vector2 movement;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GetComponent<Player>();
    }

    void Update()
    {
        movement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        // The last direction moved is the one the player faces.
        if (movement != Vector2.zero)
        {
            lookDirection = movement.normalized;
        }
    }

    void FixedUpdate()
    {
        if (!player.movementIsLocked)
        {
            rb.MovePosition(rb.position + movement.normalized * speed * Time.fixedDeltaTime);
        }
    }
}
