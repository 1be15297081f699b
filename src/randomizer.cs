using UnityEngine;

//This script randomizes the position of the algae, this is used
//     so the player doesn't see a pattern.

public class randomizer : MonoBehaviour {
	private float algaMin = 5.8f;                   // min of Vector3
	private float algaMax = 8.15f;                  // max of Vector3


	// Use this for initialization
	void Start () {
		// Only objects tagged alga that exist at Start are moved; alga1 objects and anything
		// spawned later keep their positions.
		GameObject[] alga = 
			GameObject.FindGameObjectsWithTag("alga");      //lookis for all the gameoObject tagged with alga

		//for every alga in gameobject does the randomization
		foreach (GameObject x in alga){
			Vector3 pos = x.transform.position;
			// Each alga gets a y between 5.8 and 8.15, while its x and z stay as placed in the
			// scene.
			pos.y = Random.Range(algaMin,algaMax);          //gets the random value between the two floats.
			x.transform.position = pos;                     //transforms the position to objects x,y,z at pos.x pos.y, pos.z.
		}
	    
	}
	

}
