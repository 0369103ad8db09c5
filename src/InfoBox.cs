using UnityEngine;
using TMPro;

/// <summary>
/// The HUD's info text: SetInfo sets it, ShowInfo shows it for some seconds.
/// </summary>
public class InfoBox : MonoBehaviour
{
    public static InfoBox instance;
    public TextMeshProUGUI infoText;
    private float hideTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Time.time >= hideTime)
        {
            infoText.gameObject.SetActive(false);
        }
    }

    public void SetInfo(string info)
    {
        infoText.text = info;
    }

    public void ShowInfo(float seconds)
    {
        hideTime = Time.time + seconds;
        infoText.gameObject.SetActive(true);
    }
}
