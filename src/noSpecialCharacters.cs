using UnityEngine;
using System.Text.RegularExpressions;
using System;
using UnityEngine.UI;


public class noSpecialCharacters : MonoBehaviour {

    public InputField textBox; //normal unity input txtFld

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    // this simply reads the phrase and checks if it has speciall characters
    //      if it does, it deletes them.
    public void onInputChange()
    {
        // Removes every character that is not an ASCII letter or digit, including spaces and
        // accented letters, so the result may be empty.
        textBox.text = Regex.Replace(textBox.text, @"[^a-zA-Z0-9]", string.Empty);
    }

}
