using UnityEngine;

/// <summary>
/// Class CeovanniPreDeath
/// OnStateEnter              // Aktionen beim Eintertreten in den PreDeath Zustand. 
/// </summary>
public class CeovanniPreDeath : StateMachineBehaviour
{
    /// <summary>
    /// The collider goes off first so OnTriggerEnter2D contact damage stops during the 4 seconds
    /// before removal.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Referenz auf Ceovanni.
        Ceovanni _self = animator.GetComponent<Ceovanni>();

        // Collider von Ceovanni ausschalten.
        _self.GetComponent<CircleCollider2D>().enabled = false; 

        // Droppe Schlüsselkarte.
        _self.DropLoot(_self.keyCard); 

        // Lösche Ceovanni.
        Destroy(_self.gameObject, 4); //  Warte 4 Sekunden und LOshe ihn.
    }
}
