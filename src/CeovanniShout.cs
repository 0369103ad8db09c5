using UnityEngine;

/// <summary>
/// Class CeovanniShout
/// OnStateEnter            //Start Instanzierungen
/// OnStateUpdate           //Shooting der Words
/// OnStateExit             //Wenn Zustand verlässt resette den LetterCount für die Words.
/// </summary>
public class CeovanniShout : StateMachineBehaviour
{
    /// <summary>
    /// One letter every 0.1 seconds; waitTime is kept between entries, so the first entry fires at
    /// once.
    /// </summary>
    private float startWaitTime = 0.1f;
    private float waitTime;

    // Blickrichtung
    Transform player;
    Vector2 shootingDirection;

    
    // Rigidbody von Ceovanni
    Rigidbody2D rb;

    Ceovanni self;


    GameObject wordsPrefab, firePoint;
    float force;
    string[] letterCollection;



    //Instantiation, Referenz auf Code, Rigidbody
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        self = animator.GetComponent<Ceovanni>();

        wordsPrefab = self.wordsPrefab;
        firePoint = self.firePoint;
        force = self.force;
        letterCollection = self.letterCollection;

        // Throws if no object is tagged Player.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        rb = animator.GetComponent<Rigidbody2D>();
    }


    // Der Boss schießt sobald die Variable 0 erreicht. 
    //Danach wird neue Blickrichtung bestimmt
    //Es wird ein Prefab instanzert der dem Player folgt
    //Dem Prefab wird eine Variable aus einem Array eingesetzt davon abhängig ist wie oft der Boss geschossen hat.
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (waitTime <= 0)
        {
            // Setze die Wartezeit zurück.
            waitTime = startWaitTime;

            // Blickrichtung des Spielers.
            shootingDirection = ((Vector2)player.transform.position - rb.position).normalized;

            // Instanziert neue Worts bzw. Buchstaben.
            GameObject letter = Instantiate(wordsPrefab, firePoint.transform.position, firePoint.transform.rotation);
            // Random.Range(0, 8) yields 0 to 7, so letterCollection needs at least eight entries.
            letter.GetComponent<TMPro.TextMeshPro>().text = letterCollection[UnityEngine.Random.Range(0, 8)]; // Verändert das Bild der Words.
            // Direction is unit length, so launch speed depends only on force and the prefab's
            // mass.
            letter.GetComponent<Rigidbody2D>().AddForce(shootingDirection * force, ForceMode2D.Impulse); // Lässt die Words zum Spieler fliegen.

            //Erhöhen der Variablen LetterCount um 1.
            animator.SetInteger("LetterCount", animator.GetInteger("LetterCount") + 1);



        }
        else
        {
            waitTime -= Time.deltaTime;
        }
    }


    //Zurücksetzen der Variablen LetterCount.
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reset so the count starts from zero on the next entry.
        animator.SetInteger("LetterCount", 0);
    }


}
