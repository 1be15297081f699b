using UnityEngine;

//This script is the main restart for the level, without this script,
//      the player cannot restart the level, so even if the bubble dies,
//      this scrit needs to be active for the player to restart the trial.

public class restart : MonoBehaviour {

	public void RestartLevel(){
		// Reloading the current scene rebuilds the bubble and fish, and OnLevelWasLoaded below
		// sets the score back to zero.
		Application.LoadLevel (Application.loadedLevel);
	}


    // resets the score whenever a level is loaded.
    void OnLevelWasLoaded(int level)
    {
        // Score is static, so without this reset the points from the last run would carry into the
        // next one.
        movimento.score = 0;
    }

}
