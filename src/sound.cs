/*
 * Plays this object's AudioSource on each primary mouse press while yellowFish is set.
 */
using UnityEngine;

public class sound : MonoBehaviour {
	public GameObject yellowFish;
	void Start () {
	}
	void Update () {
	if (Input.GetMouseButtonDown(0) && yellowFish != null)
			GetComponent<AudioSource>().Play();

	}
}
