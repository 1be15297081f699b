using UnityEngine;
using UnityEngine.UI;

/*
*   this script controls the speed and interaction of the bubble swimming 
*      you can see that there is a maxSpeed, to which the speed of the
*      bubble is clamped, meaning that the bubble can get as fast or slow
*      as it wants to as long as it doesn't exceed this value.
*
*      this is the most important script for the levels since it has all the
*      fuctions + animation on the collider for it.
*/


public class movimento : MonoBehaviour {

    /// <summary>
    /// Applied every physics step only after lvlTapStart is set, so the bubble stays still until
    /// the player starts.
    /// </summary>
    public Vector3 gravity; //force pulling the bubble each physics step.

    public Vector3 SwimVelocity; //used to make the bubble go up towards the water
    private Vector3 velocity = Vector3.zero;

    public float maxSpeed = 5f;
    private bool didSwim = false;
    public float forwardSpeed = 1f;

    /// <summary>
    /// Static, so it survives the destruction of the bubble and is shared with peixe; restart sets
    /// it back to zero on every level load.
    /// </summary>
    public static int score; // the current score of the level
    public Image bckGroundTapToStart; //load the image to enable disable from game

    public bool lvlTapStart; //if pressed, start the interaction with teh bubble

    // Use this for initialization
    void Start() {

        lvlTapStart = false; //make it so the gravity only affects the bubble if the player chooses to play.


    }

    // Update is called once per frame
    void Update() {

        //  this checks if either the screen is pressed or the mouse btn is pressed
        //		it knows that the player has starter the level so it sends the info
        // 		through lvlTapStart to control the of the bubble controll
        if (Input.touchCount >= 1 || Input.GetMouseButtonDown(0))
        {
            print("update");
            // Once set, lvlTapStart is never cleared in this class, so the bubble keeps moving
            // until it is destroyed.
            lvlTapStart = true;
        }

        //  makes the bubble move up towards the froce given in  SwimmVelocity
        //      so it simulates the bubble going up through water, without it,
        //      it being single rise.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButton(0))
        {
            // Held mouse sets the flag every frame, while Space only counts on the frame it is
            // pressed.
            didSwim = true;
        }

    }

    //  All the physics for the bubble, so it has a fluid movement.
    void FixedUpdate()
    {

        //  if lvlTapStart is true then it affects the bubble.
        if (lvlTapStart == true)
        {
            //make the player picture on the lvl disappear when lvlTapStart is true.
            bckGroundTapToStart.enabled = false;

            //forwardSpeed is a public float.
            //  this makes sure that everytime the game runs the bubble
            //      moves foward regardless of interaction
            velocity.x = forwardSpeed;

            // this is the gravity force, scaled by the frame time.
            velocity += gravity * Time.deltaTime;

            // this makes it so when a swim happens the gravity takes the swim in case it's affected
            if (didSwim)
            {
                // Clearing the flag here makes each input set apply at most one impulse, even if
                // several physics steps pass before the next one.
                didSwim = false;                    // so he doesn't swim anymore

                //makes the bubble go up and not fall
                if (velocity.y < 0)
                {
                    // A downward speed is cancelled before adding the swim impulse, so a swim
                    // always lifts the bubble instead of only slowing its fall.
                    velocity.y = 0f;
                }

                velocity += SwimVelocity;           //bubble takes values for swim velocity
            }

            //this keeps the speed of the bubble below the max speed.
            velocity = Vector3.ClampMagnitude(velocity, maxSpeed);

            //this actualy allows the bubble to move with the influences above
            transform.position += velocity * Time.deltaTime;

            //all the rotation needed to make the bubble rotate while goind Down
            float angle = 0f;
            if (velocity.y < 0f)
            {
                // The tilt grows with downward speed, for example maxSpeed 5 and velocity.y -2.5
                // gives -22.5 degrees, and the clamp to maxSpeed keeps the factor within 0 to 1.
                angle = Mathf.Lerp(0f, -45f, -velocity.y / maxSpeed);
            }
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }

    //this controls the collision of the bubble with the algae.
    void OnTriggerEnter2D(Collider2D col)
    {
        //if the bubble hits the enemy plant it dies, and if the score is higher
        //  than the stored high score it is sent to the server and saved locally.
        if (col.tag == "alga")
        {
            // Destroy takes effect at the end of the frame, so the high score check and upload
            // below still run.
            Destroy(this.gameObject);
            // GetInt returns 0 when no high score has been stored, so the first positive score is
            // always saved.
            if (score > PlayerPrefs.GetInt("HighScore"))
            {
                
                //send score to server (if the score is higher)
                StartCoroutine(sendScore.sendScoreToServer(score));

                //saves the score as the highscore.
                PlayerPrefs.SetInt("HighScore", score);
            }
            
            
        }
        //a second failure state, for the other kind of plant.
        else if (col.tag == "alga1")
        {
            // Same as the alga case, except the check runs before Destroy is called.
            if (score > PlayerPrefs.GetInt("HighScore"))
            {

                //send score to server (if the score is higher)
                StartCoroutine(sendScore.sendScoreToServer(score));

                //save high score locally.
                PlayerPrefs.SetInt("HighScore", score);
            }

            Destroy(this.gameObject);
        }
    }
}
