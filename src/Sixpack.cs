using UnityEngine;

/// <summary>
/// The player's beer bottles; registers itself with PlayerStats.
/// </summary>
public class Sixpack : MonoBehaviour
{
    public int counter = 6;
    public GameObject beerBottlePrefab;

    void Start()
    {
        PlayerStats.instance.sixpack = this;
    }
}
