/*
 * Spawns an energy pickup at a random one of stations[0..3] every startWaitTime seconds. waitTime
 * starts at zero, so the first spawn happens on the first frame, and stations needs at least four
 * entries.
 */
using UnityEngine;

public class EnergyStation : MonoBehaviour
{
    private float waitTime;
    private float startWaitTime = 10f;
    public GameObject[] stations;
    public GameObject energyPrefab;

    void Start()
    {
        
    }

    void Update()
    {
        if (waitTime <= 0)
        {
            waitTime = startWaitTime;
            Instantiate(energyPrefab, stations[Random.Range(0, 4)].transform.position, Quaternion.identity);
        }
        else
        {
           waitTime -= Time.deltaTime; 
        }
        
    }
}
