/*
 * Abstract base for objects a Player can interact with. Each subclass supplies Interact.
 */
using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    public CircleCollider2D cc;

    public abstract void Interact(Player player);
}
