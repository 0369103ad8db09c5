/*
 * Swaps a sprite as a slider's value falls: the second sprite strictly between 600 and 700, the
 * final sprite at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossIcon : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public Sprite firstSprite;
    public Sprite secondSprite;
    public Sprite finalSprite;

    public Slider slider;
    // Start is called before the first frame update
    void Start()
    {
      

    }

    // Update is called once per frame
    void Update()
    {
        // Without a slider assigned, the sprite never changes.
        if(slider != null)
        {
            // Nothing switches back, so the second sprite stays after the value leaves this
            // window.
            if (slider.value < 700 && slider.value > 600)
            {
                ChangeSprite(secondSprite);
            }

            if (slider.value <= 0)
            {
                ChangeSprite(finalSprite);
            }
        }
        
    }


    public void ChangeSprite(Sprite newSprite)
    {
        spriteRenderer.sprite = newSprite;
    }
}
