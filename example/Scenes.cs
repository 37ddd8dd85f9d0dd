/*
 * Builds a scene's objects in code when it is loaded: SetUp clears the prefab dictionary and calls
 * the builder for indices 0 to 4. The three playable stages begin with Stage, which makes what
 * they all share and leaves player, arena and playerUI in static fields for the stage builders to
 * wire. Small helpers make objects, bodies, sprites, clips and audio sources, and write private
 * inspector fields. Keep registers prefabs by name so that Prefab and the builders can find them,
 * and Make treats a child of a kept prefab as part of it.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene set-ups of the build order, built in code from the stand-in's objects: for each scene
/// the objects, tags, components and inspector values that its scripts look up or are handed, and
/// the prefabs that they instantiate. Sprites and clips are blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Keyed by object name; keeping a second object with the same name replaces the first.
    /// </summary>
    private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private static GameObject player, arena, playerUI;

    /// <summary>
    /// Covers exactly the indices SetUp handles. Runner checks this before loading, because another
    /// index would build nothing.
    /// </summary>
    public static bool Has(int index) { return index >= 0 && index <= 4; }

    public static GameObject Prefab(string name) { return prefabs.TryGetValue(name, out GameObject prefab) ? prefab : null; }

    public static void SetUp(int index)
    {
        // Cleared before building, so lookups see only this scene's prefabs. The menu and the
        // ending keep none.
        prefabs.Clear();
        switch (index)
        {
            case 0: MainMenu(); break;
            case 1: StageOne(); break;
            case 2: BossStage(); break;
            case 3: Finale(); break;
            case 4: Ending(); break;
        }
    }

    private static void MainMenu()
    {
        GameObject play = Make("Play", 0, 1);
        play.AddComponent<PlayButton>();
        play.AddComponent<Animator>();
        GameObject quit = Make("Quit", 0, -1);
        quit.AddComponent<QuitButton>();
        quit.AddComponent<Animator>();
        Make("UiManager").AddComponent<UiManager>();
        Make("SceneManager").AddComponent<SceneManagerScript>();
    }

    private static void Ending()
    {
        Make("UiManager").AddComponent<UiManager>();
        Make("SceneManager").AddComponent<SceneManagerScript>();
    }

    /// <summary>What every stage holds: camera, pause menu, player, arena, borders, holes, arrow, UI and the prefabs.</summary>
    private static void Stage()
    {
        GameObject camera = Make("MainCamera", 0, 0, "MainCamera");
        // The camera sits at z = -10. CameraScript changes only x and y, so this depth stays.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>();

        var sceneManager = Make("SceneManager").AddComponent<SceneManagerScript>();
        sceneManager.PauseMenu = Make("PauseMenu");
        GameObject resume = Make("Resume", 0, 0, "Untagged", sceneManager.PauseMenu);
        resume.AddComponent<ResumeButton>();
        resume.AddComponent<Animator>();
        // Deactivated after Resume is parented to it, so Resume is inactive in the hierarchy until
        // the menu is shown.
        sceneManager.PauseMenu.SetActive(false);
        Make("UiManager").AddComponent<UiManager>();

        // Must run before the player is made, because the animation script below reads two prefabs
        // from the dictionary, and indexing a missing key throws.
        Prefabs();
        player = Make("Player", 0, 0, "Player");
        player.AddComponent<PlayerUnit>();
        player.AddComponent<PlayerController>();
        Body(player, 1);
        player.AddComponent<Collider2D>();
        Sprite(player, 1, 1);
        // PlayerController's stun finds its PlayerAnimatiorScript through GetComponentInChildren,
        // which is this child.
        GameObject playerAnim = Make("PlayerAnim", 0, 0, "Untagged", player);
        playerAnim.AddComponent<Animator>();
        var animScript = playerAnim.AddComponent<PlayerAnimatiorScript>();
        animScript.player = player;
        animScript.GroundshatterVFX = prefabs["GroundShatter"];
        animScript.JumpImpactVFX = prefabs["JumpImpact"];
        animScript.UltiSFX = Clip("Ulti");
        Set(animScript, "audioSource", Audio(playerAnim));
        // Fist sits 0.6 above the player with no body of its own, so Runner's contacts on Player
        // also reach it.
        GameObject fist = Make("Fist", 0, 0.6f, "PlayerAttack", player);
        fist.AddComponent<Collider2D>();
        fist.AddComponent<Animator>();
        fist.AddComponent<VFXAnimScript>();

        arena = Make("Arena", 0, 0, "Arena");
        // The arena is 16 by 10 and the world limit 24 by 12. The corner markers below sit at plus
        // or minus 7 and 4, inside the arena.
        Sprite(arena, 16, 10);
        Sprite(Make("WorldLimit", 0, 0, "WorldLimit"), 24, 12);
        Make("TL", -7, 4, "TL");
        Make("TR", 7, 4, "TR");
        Make("BL", -7, -4, "BL");
        Set(Make("GravityFall").AddComponent<GravityFall>(), "RockFallSFX", Clip("RockFall"));
        // Hole returns the Hole component, so its flags can be set in the same line.
        Hole(Make("PotHole", 2, -2)).IsPotHole = true;
        Hole(Make("TopEdge", 0, 4.8f)).IsTop = true;
        Hole(Make("LeftEdge", -7.8f, 0));
        Make("Arrow").AddComponent<ArrowVisibilityToggler>();
        playerUI = Make("PlayerUI");
    }

    private static Hole Hole(GameObject hole)
    {
        hole.AddComponent<Collider2D>();
        return hole.AddComponent<Hole>();
    }

    /// <summary>
    /// Each card is made and hidden at once, and the list keeps the order of the names given.
    /// </summary>
    private static List<GameObject> Cards(params string[] names)
    {
        var cards = new List<GameObject>();
        foreach (string name in names) cards.Add(Hidden(Make(name)));
        return cards;
    }

    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        // Checks the parent's root, so grandchildren of a kept prefab are covered too.
        if (parent != null && prefabs.ContainsValue(parent.transform.root.gameObject)) Host.MakePrefab(g);
        // Position is set after parenting, so x and y are world coordinates even for children.
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    private static Rigidbody2D Body(GameObject g, float mass)
    {
        var body = g.AddComponent<Rigidbody2D>();
        // No gravity and no rotation, so bodies move only by the velocities the scripts give them.
        body.gravityScale = 0;
        body.freezeRotation = true;
        body.mass = mass;
        return body;
    }

    private static SpriteRenderer Sprite(GameObject g, float width, float height)
    {
        var renderer = g.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(width, height);
        return renderer;
    }

    private static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    private static AudioSource Audio(GameObject g)
    {
        var source = g.AddComponent<AudioSource>();
        // The clip is named after the object plus "SFX", for example "HopsSFX".
        source.clip = Clip(g.name + "SFX");
        return source;
    }

    private static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>A serialized private field, as the inspector sets it.</summary>
    private static void Set(object target, string field, object value)
    {
        // Looks only at non-public instance fields, so a public field must be assigned directly. A
        // wrong name makes GetField return null and the call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static GameObject Keep(GameObject prefab)
    {
        // Registers the result of Host.MakePrefab under the object's name but returns the object
        // that was passed in.
        prefabs[prefab.name] = Host.MakePrefab(prefab);
        return prefab;
    }

    private static GameObject Effect(string name)
    {
        GameObject effect = Make(name);
        effect.AddComponent<DestroyVFXOnCall>();
        return Keep(effect);
    }

    /// <summary>A flying shot: it moves by its Rigidbody2D and is hit by host contacts.</summary>
    private static GameObject Shot(string name, string tag = "Untagged")
    {
        GameObject shot = Make(name, 0, 0, tag);
        Body(shot, 1);
        shot.AddComponent<Collider2D>();
        return shot;
    }
}
