using UnityEngine;
using UnityEngine.UI;

public class play : MonoBehaviour {
	
	/// <summary>
	/// The index argument is ignored; this always loads build index 2.
	/// </summary>
	public void starter(int index){
		// loads the level when the player taps to start.
		Application.LoadLevel(2);
	}
	/// <summary>
	/// Returns to build index 0 no matter which index is passed.
	/// </summary>
	public void exit(int index){
		Application.LoadLevel (0);

	}
}
