// Part of the start: the build's scenes by build index, and the objects of those that the game
// plays, each script's public fields set as the scene would set them. The scenes themselves are
// not part of the scripts; only the last loaded scene's objects are live.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Position in this array is the build index: LoadLevel by name looks it up here, and Make
    /// builds objects only for 1 (smenu), 2 (lvlSelector) and 3 to 5 (the three levels), so the
    /// other scenes load empty.
    /// </summary>
    public static readonly string[] names = { "checkConnectivity", "smenu", "lvlSelector", "rio", "Agua", "gruta", "register", "scene7", "scene8" };

    /// <summary>
    /// Each field points at the object last made for its scene; after another load it still holds
    /// that destroyed object, which then compares equal to null.
    /// </summary>
    public static play menu;
    public static InputField nameField;
    public static lvlSelectorAirBubbles selector;
    public static movimento bubble;
    public static restart restarter;
    // The level's colliders beside the bubble's, each with its half width and half height.
    public static readonly List<(Collider2D collider, float halfWidth, float halfHeight)> colliders = new List<(Collider2D, float, float)>();

    /// <summary>
    /// Application.LoadLevel calls this after destroying the old objects and before it sends
    /// OnLevelWasLoaded and Start.
    /// </summary>
    public static void Make(int index)
    {
        if (index == 1)
        {
            menu = new GameObject("play").AddComponent<play>();
            GameObject field = new GameObject("name");
            nameField = field.AddComponent<InputField>();
            field.AddComponent<noSpecialCharacters>().textBox = nameField;
        }
        else if (index == 2)
        {
            GameObject levels = new GameObject("levels");
            selector = levels.AddComponent<lvlSelectorAirBubbles>();
            selector.lvl1 = levels.AddComponent<ParticleSystem>();
            selector.lvl2 = levels.AddComponent<ParticleSystem>();
            selector.lvl3 = levels.AddComponent<ParticleSystem>();
            selector.loading = levels.AddComponent<Text>();
            selector.btnLvl1 = levels.AddComponent<Button>();
            selector.btnLvl2 = levels.AddComponent<Button>();
            selector.btnLvl3 = levels.AddComponent<Button>();
        }
        else if (index >= 3 && index <= 5)
        {
            // The list is static, so without this the previous level's destroyed colliders would
            // stay in it and be found first by name.
            colliders.Clear();
            GameObject goldfish = Collider("goldfish", "Untagged", 2f, 7f, 0.5f, 0.5f);
            goldfish.AddComponent<peixe>();
            Collider("alga", "alga", 5f, 7f, 0.5f, 2f);
            Collider("alga1", "alga1", 8f, 3f, 0.5f, 2f);
            // The ceiling spans the whole level; at y 10 with half height 0.5, the bubble touches
            // it once it is above y 9.5.
            Collider("teto", "Untagged", 0f, 10f, 1000f, 0.5f).AddComponent<teto>();
            new GameObject("algae").AddComponent<randomizer>();
            restarter = new GameObject("restart").AddComponent<restart>();

            GameObject goldy = new GameObject("goldy") { tag = "Player" };
            // The bubble starts level with the goldfish, at the height below which the host taps.
            goldy.transform.position = new Vector3(0f, 7f, 0f);
            goldy.AddComponent<Collider2D>();
            bubble = goldy.AddComponent<movimento>();
            bubble.gravity = new Vector3(0f, -6f, 0f);
            bubble.SwimVelocity = new Vector3(0f, 2.5f, 0f);
            bubble.forwardSpeed = 2f;
            bubble.bckGroundTapToStart = new GameObject("tapToStart").AddComponent<Image>();
            goldy.AddComponent<AudioSource>();
            // The tap sound plays only while this goldfish lives.
            goldy.AddComponent<sound>().yellowFish = goldfish;
        }
    }

    /// <summary>
    /// Places a named, tagged object at (x, y) and registers its collider with its half extents for
    /// the host's overlap test; the object is returned so that scripts can be added to it.
    /// </summary>
    static GameObject Collider(string name, string tag, float x, float y, float halfWidth, float halfHeight)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0f);
        colliders.Add((made.AddComponent<Collider2D>(), halfWidth, halfHeight));
        return made;
    }
}
