/*
 * Shows the player's energy on a UI slider and sets the bar's width to the maximum energy. Start
 * registers the bar in PlayerStats.instance.energyBar, so stats code can push updates through
 * SetEnergy and SetMaxEnergy.
 */
using UnityEngine.UI;
using UnityEngine;


public class EnergyBar : MonoBehaviour
{
    public Slider slider;
    public Image fill;
    private RectTransform bar;
    public void SetMaxEnergy(float energy)
    {
        // bar is only assigned in Start, so this must not be called before Start has run.
        bar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, energy);
        slider.maxValue = energy;
    }
    
    public void SetEnergy(float energy)
    {
        slider.value = energy; 
    }

    void Start()
    {
        slider.maxValue = PlayerStats.instance.maxEnergy;
        PlayerStats.instance.energyBar = this;
        bar = GetComponent<RectTransform>();
        bar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, PlayerStats.instance.maxEnergy);
        SetEnergy(PlayerStats.instance.energy);
    }
}
