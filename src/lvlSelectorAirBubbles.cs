using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lvlSelectorAirBubbles : MonoBehaviour {
    /*
     * This script controlls the selection of the levels. When a level is selected the
     * loading text is shown, the particles of that level start emitting and all level
     * buttons are disabled while the level loads.
     */

    public ParticleSystem lvl1;
    public ParticleSystem lvl2;
    public ParticleSystem lvl3;
    public Text loading;

    public Button btnLvl1;
    public Button btnLvl2;
    public Button btnLvl3;

	// Use this for initialization
	void Start () {

        // The loading text stays hidden until a level button is pressed.
        loading.enabled = false; //set the loading to disabled.
		
        // set the levels to disabled.
		lvl1.enableEmission = false;
		lvl2.enableEmission = false;
		lvl3.enableEmission = false;
        
	}
	
	// Update is called once per frame
	void Update () {
    
    }

    // this manages the selection of level 1 and the loading of level 1.
    public void btnGoToLevel1()
    {
        loading.enabled = true;
        lvl1.enableEmission = true;

        // checkWeeks is a plain object created fresh on each selection, so its week check runs
        // before the load starts.
        checkWeeks checkWeeks = new checkWeeks();
        checkWeeks.checkWeekDate();

        // All three buttons are disabled together so a second tap cannot start another load while
        // this one is running.
        btnLvl1.enabled = false;
        btnLvl2.enabled = false;
        btnLvl3.enabled = false;
        // The level loads asynchronously, so the loading text and particles enabled above are
        // shown while the scene loads.
        StartCoroutine(Start1());

    }

    // this manages the selection of level 2 and the loading of level 2.
    public void btnGoToLevel2()
    {
        loading.enabled = true;
        lvl2.enableEmission = true;

        checkWeeks checkWeeks = new checkWeeks();
        checkWeeks.checkWeekDate();

        btnLvl1.enabled = false;
        btnLvl2.enabled = false;
        btnLvl3.enabled = false;
        StartCoroutine(Start2());
    }

    // this manages the selection of level 3 and the loading of level 3.
    public void btnGoToLevel3()
    {
        loading.enabled = true;
        lvl3.enableEmission = true;

        checkWeeks checkWeeks = new checkWeeks();
        checkWeeks.checkWeekDate();

        btnLvl1.enabled = false;
        btnLvl2.enabled = false;
        btnLvl3.enabled = false;
        StartCoroutine(Start3());
    }

    //This is the loading screen script, used for the coroutine of the load of level 1
    IEnumerator Start1()
    {
        AsyncOperation async = Application.LoadLevelAsync("rio");
        // Yielding the AsyncOperation resumes the coroutine only after the scene has finished
        // loading, so the log runs once at the end.
        yield return async;
        Debug.Log("Loading complete");

    }

    //This is the loading screen script, used for the coroutine of the load of level 2
    IEnumerator Start2()
    {
        AsyncOperation async = Application.LoadLevelAsync("Agua");
        yield return async;
        Debug.Log("Loading complete");
    }

    //This is the loading screen script, used for the coroutine of the load of level 3
    IEnumerator Start3()
    {
        AsyncOperation async = Application.LoadLevelAsync("gruta");
        yield return async;
        Debug.Log("Loading complete");

    }

}
