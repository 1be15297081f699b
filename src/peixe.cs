using UnityEngine;

// this is the script that manages the reaction of the fish
//      to the bubble.


public class peixe : MonoBehaviour {
    
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.name == "goldy"){
            // Only a collider whose object is named exactly goldy adds points; each fish gives 10
            // and is then removed so it cannot count twice.
            movimento.score += 10;                          // takes the interaction with the gold fish
            Destroy(this.gameObject);                       // and adds it to the score of the level
        }
    }
	
}
