/*
 * Adds a click sound to each Button under this object. The buttons are collected once in Awake, so
 * buttons added later get no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menus : MonoBehaviour
{
    Button[] buttons;

    public void Awake()
    {
        buttons = GetComponentsInChildren<Button>();
        foreach (Button b in buttons)
        {
            b.onClick.AddListener(delegate { AudioManager.instance.Play("MenuSound"); });
        }

    }

}
