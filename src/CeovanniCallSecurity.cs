using UnityEngine;

/// <summary>
/// Klasse CeovanniCallSecurity
/// OnStateEnter              //Startvalues, Instanzierung.
/// </summary>
public class CeovanniCallSecurity : StateMachineBehaviour  
{
    private Ceovanni self;

    private int rng;

    /// <summary>
    /// Each entry spawns one security prefab; Random.Range(0, 4) yields 0 to 3, so entries needs at
    /// least four elements.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Ceovanni must be on the Animator's object.
        self = animator.GetComponent<Ceovanni>();

        // Ceovanni kann zwischen 4 Entries entscheiden.
        rng = UnityEngine.Random.Range(0, 4);
       
        // Erstelle eine Instanz vom Security-Prefab auf Position der RNG Variable.
        Instantiate(self.securityPrefab, self.entries[rng].transform.position, Quaternion.identity);
    }

    // Der Rest der Methoden die nicht benutzt werden.
    // Sind nur für das letztendliche Verständnis in der Klasse vorhanden.

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


    }
}
