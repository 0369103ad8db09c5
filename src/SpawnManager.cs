using UnityEngine;

/// <summary>
/// Hands the scene's loot prefabs to lootList, from which Enemy.DropLoot draws.
/// </summary>
public class SpawnManager : MonoBehaviour
{
    public GameObject[] loot;
    public static GameObject[] lootList;

    void Awake()
    {
        lootList = loot;
    }
}
