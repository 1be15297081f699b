// The start: a short console host that plays the Unity engine's part for the game's scripts. It
// loads the scenes of Scenes.cs, sends the engine's messages, sets the input as the player would
// and stands in for the physics engine's triggers with a plain overlap test.
// Usage: example LEVEL [KEY]   LEVEL is 1, 2 or 3; KEY is the player's registration key, standing
// in for the register scene (without it the player is not registered).
using System;
using UnityEngine;

int level = int.Parse(args[0]);
if (args.Length > 1) PlayerPrefs.SetString("KEY", args[1]);
Application.levelNames = Scenes.names;
Application.makeLevel = Scenes.Make;

Application.LoadLevel("smenu");
Scenes.nameField.text = "Zé Bolha 2";
Scenes.nameField.gameObject.SendMessage("onInputChange");
Console.WriteLine("name typed: 'Zé Bolha 2', left: '" + Scenes.nameField.text + "'");

Scenes.menu.gameObject.SendMessage("starter", 0);
Console.WriteLine("play pressed, scene: " + Application.loadedLevelName);
Scenes.selector.gameObject.SendMessage("btnGoToLevel" + level);
Console.WriteLine("level " + level + " pressed, scene: " + Application.loadedLevelName);
foreach (GameObject alga in GameObject.FindGameObjectsWithTag("alga"))
    Console.WriteLine("randomizer put the alga at " + alga.transform.position);

Play(false);
Console.WriteLine($"score {movimento.score}, HighScore {PlayerPrefs.GetInt("HighScore")}, NeedToSend {PlayerPrefs.GetInt("NeedToSend")}");
Scenes.restarter.gameObject.SendMessage("RestartLevel");
Console.WriteLine("restart pressed, score: " + movimento.score);
Play(true);
Console.WriteLine($"score {movimento.score}, HighScore {PlayerPrefs.GetInt("HighScore")}");

// Taps to start, then runs physics steps until the bubble is gone. The player taps whenever the
// bubble sinks below its start height or, with hold, keeps the button held.
static void Play(bool hold)
{
    movimento bubble = Scenes.bubble;
    Collider2D bubbleCollider = bubble.GetComponent<Collider2D>();
    AudioSource audio = bubble.GetComponent<AudioSource>();
    for (int step = 0; bubble != null; step++)
    {
        Input.mouseButtonDown = step == 0 || !hold && bubble.transform.position.y < 7f;
        Input.mouseButtonHeld = Input.mouseButtonDown || hold;
        bubble.gameObject.SendMessage("Update");
        bubble.gameObject.SendMessage("FixedUpdate");
        if (audio.isPlaying) Console.WriteLine("tap: the bubble's sound plays");
        audio.isPlaying = false;
        if (step % 10 == 0)
            Console.WriteLine($"step {step}: bubble at {bubble.transform.position}, tilt {bubble.transform.rotation.eulerAngles.z:F1}");
        foreach ((Collider2D other, float halfWidth, float halfHeight) in Scenes.colliders)
        {
            Vector3 a = bubble.transform.position, b = other.transform.position;
            if (bubble != null && other != null && Math.Abs(a.x - b.x) < halfWidth && Math.Abs(a.y - b.y) < halfHeight)
            {
                Console.WriteLine("the bubble touches " + other.name);
                bubble.gameObject.SendMessage("OnTriggerEnter2D", other);
                other.gameObject.SendMessage("OnTriggerEnter2D", bubbleCollider);
            }
        }
    }
}
