/*
 * Shows the sixpack counter as text every frame and makes both the text and its child image fully
 * transparent while the counter is zero or below. Nothing is updated while the player has no
 * sixpack, so the last shown state stays.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BeerCounter : MonoBehaviour
{


    TextMeshProUGUI counterText;

    Image image;

    private void Start()
    {
        counterText = GetComponent<TextMeshProUGUI>();

        image = GetComponentInChildren<Image>();
        
    }

    private void Update()
    {
        if (PlayerStats.instance.sixpack != null)
        {
            if (PlayerStats.instance.sixpack.counter > 0)
            {
                counterText.color = new Color(counterText.color.r, counterText.color.g, counterText.color.b, 1);
                // The image takes the text's RGB rather than its own, with only the alpha
                // switched.
                image.color = new Color(counterText.color.r, counterText.color.g, counterText.color.b, 1);
            }
            else
            {
                counterText.color = new Color(counterText.color.r, counterText.color.g, counterText.color.b, 0);
                image.color = new Color(counterText.color.r, counterText.color.g, counterText.color.b, 0);
            }
            counterText.text = PlayerStats.instance.sixpack.counter.ToString();
        }
        

    }
}
