using UnityEngine;

/// <summary>
/// The player's stats, kept across scenes on the player object: only the first instance is kept,
/// as the AudioManager keeps its own.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public static PlayerStats instance;

    public float health = 100f;
    public float maxHealth = 100f;
    public float energy = 100f;
    public float maxEnergy = 100f;
    public float luck = 0.3f;
    public int vacationDays;
    public bool hasKey;
    public bool isAlive = true;
    public bool inMerchantRoom;

    public Camera cam;
    public EnergyBar energyBar;
    public Sixpack sixpack;

    // The run's time as text, set by Win.
    public string score;
    private float startTime;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        startTime = Time.time;
    }

    public void RefillHealth(float value)
    {
        health = Mathf.Min(health + value, maxHealth);
    }

    // Also spends energy when value is negative; the registered energy bar follows.
    public void RefillEnergy(float value)
    {
        energy = Mathf.Min(energy + value, maxEnergy);
        if (energyBar != null)
        {
            energyBar.SetEnergy(energy);
        }
    }

    public void addVacationDays(int days)
    {
        vacationDays += days;
    }

    // Back to the start of a run.
    public void Reset()
    {
        health = maxHealth;
        energy = maxEnergy;
        isAlive = true;
        hasKey = false;
        vacationDays = 0;
        startTime = Time.time;
    }

    public void Win()
    {
        int seconds = (int)(Time.time - startTime);
        score = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
