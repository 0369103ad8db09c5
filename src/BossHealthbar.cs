/*
 * Drives a boss health slider and tints its fill from a gradient by the share of health left.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealthbar : MonoBehaviour
{

    public Slider slider;
    public Gradient gradient;
    public Image fill;


    //Setter for MaxHealth
    public void SetMaxHealth (float health)
    {
        slider.maxValue = health;

        slider.value = health;

        fill.color = gradient.Evaluate(1f);
    }

    //Setter for Health
    public void SetHealth(float health)
    {
        slider.value = health;

        // With a slider minimum of 0, 350 of 700 evaluates the gradient at 0.5.
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }
}
