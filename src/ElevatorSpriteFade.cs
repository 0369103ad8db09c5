using UnityEngine;

/// <summary>
/// The elevator's fade; leaving its fade-in state runs CameraAnimation.
/// </summary>
public class ElevatorSpriteFade : MonoBehaviour
{
    public Animator animator;

    public void ShowFadeOut()
    {
        animator.SetTrigger("FadeOut");
    }

    public void ShowFadeIn()
    {
        animator.SetTrigger("FadeIn");
    }
}
