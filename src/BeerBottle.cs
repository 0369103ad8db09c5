using UnityEngine;

/// <summary>
/// A thrown bottle: its child radius draws enemies in, and one of them drinks it for duration seconds.
/// </summary>
public class BeerBottle : MonoBehaviour
{
    public float duration = 5f;

    // Off the floor, so no other enemy is drawn to it or takes it.
    public void PickUp(Enemy enemy)
    {
        gameObject.SetActive(false);
    }

    public void Empty()
    {
        Destroy(gameObject);
    }
}
