using UnityEngine;

/// <summary>
/// When a Player-tagged collider enters this trigger, a score above the stored HighScore is sent
/// and saved, then a Player-tagged object is destroyed.
/// </summary>
public class teto : MonoBehaviour {
		
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			
			if (movimento.score > PlayerPrefs.GetInt ("HighScore")) {
				
				StartCoroutine (sendScore.sendScoreToServer (movimento.score));


				PlayerPrefs.SetInt ("HighScore", movimento.score);
				print ("NOVO HIGHSCORE: " + movimento.score);
			}
			
			
					Destroy (GameObject.FindWithTag ("Player"));
			
		}
	}
}
