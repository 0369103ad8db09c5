using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BeerCounter : MonoBehaviour
{


    TextMeshProUGUI score;

    Image image;

    private void Start()
    {
        score = GetComponent<TextMeshProUGUI>();

        image = GetComponentInChildren<Image>();
        
    }

    private void Update()
    {
        // With no sixpack the text, colour and image stay as they were.
        if (PlayerStats.instance.sixpack != null)
        {
            if (PlayerStats.instance.sixpack.counter > 0)
            {
                // Text and image share the text's RGB and are shown only while counter is above
                // zero.
                score.color = new Color(score.color.r, score.color.g, score.color.b, 1);
                image.color = new Color(score.color.r, score.color.g, score.color.b, 1);
            }
            else
            {
                score.color = new Color(score.color.r, score.color.g, score.color.b, 0);
                image.color = new Color(score.color.r, score.color.g, score.color.b, 0);
            }
            score.text = PlayerStats.instance.sixpack.counter.ToString();
        }
        

    }
}
