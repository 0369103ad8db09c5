/*
 * Collectible base: Interact plays the pickup sound, applies the subclass's Collect effect, then
 * destroys the pickup object.
 */
using UnityEngine;

public abstract class Loot : Interactable
{
    public float value;
    public string collectSound;
    public override void Interact(Player player)
    {
        AudioManager.instance.Play(collectSound);
        Collect();
        Destroy(gameObject);
    }

    public abstract void Collect();
}
