/*
 * Trigger zone that sets PlayerStats.inMerchantRoom while a collider carrying a Player component
 * is inside it. The check uses the component rather than a tag. Other colliders only produce log
 * messages.
 */
using UnityEngine;

public class MerchantRoom : MonoBehaviour
{

    public BoxCollider2D cc;

    void Start()
    {
        cc = GetComponent<BoxCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.GetComponent<Player>() != null)
        {
            PlayerStats.instance.inMerchantRoom = true;
        }

        Debug.Log("Something entered the merchant room");
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.GetComponent<Player>() != null)
        {
            PlayerStats.instance.inMerchantRoom = false;
        }
        
        Debug.Log("Something left the merchant room");        
    }
    
}
