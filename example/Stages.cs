/*
 * Builds the three playable scenes on top of Stage, which has to run first so that the prefab
 * dictionary and the player, arena and playerUI fields are filled. StageOne adds a web, a wave
 * manager with spawn points and a dialogue manager. BossStage adds three boulders and a boss
 * riding the first, each with an animated double that later stands in for it. Finale adds the
 * prince, the gate, two cannons with doubles, a cannon health bar and a director that receives the
 * shield boss prefab. Double builds those animated doubles for BossStage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 1: intro dialogues, waves of enemies, a web.</summary>
    private static void StageOne()
    {
        Stage();
        GameObject web = Make("Web", -3, 2);
        web.AddComponent<Collider2D>();
        // WebScript receives the player object itself, not its controller.
        web.AddComponent<WebScript>().PlayerUnit = player;

        var waves = Make("WaveController", 0, 0, "WaveController").AddComponent<WaveManager>();
        waves.Mantis = prefabs["Mantis"];
        waves.Snips = prefabs["Snips"];
        waves.Hops = prefabs["Hops"];
        // One enemy per wave in the tutorial and four per wave afterwards, drawn from the five
        // spawn points below.
        waves.numOfEnemyinTut = 1;
        waves.numOfEnemyNorm = 4;
        waves.spawnPoints = new[] { Make("SpawnPoint0", -5, 3).transform, Make("SpawnPoint1", 5, 3).transform,
            Make("SpawnPoint2", -5, -3).transform, Make("SpawnPoint3", 5, -3).transform, Make("SpawnPoint4", 0, 3).transform };

        var dialogues = Make("DialogueManager").AddComponent<DialogueManager>();
        // Both lists hold hidden cards in the order given.
        dialogues.listOfFirstDialogues = Cards("Dialogue1", "Dialogue2");
        dialogues.listOfFightQueue = Cards("Ready", "Fight");
        dialogues.PlayerUICanvas = playerUI;
        dialogues.TutorialCanvas = Make("TutorialCanvas");
        dialogues.BellSFX = Clip("Bell");
    }

    /// <summary>Scene 2: three boulders and the boss riding them, dropped in by their doubles.</summary>
    private static void BossStage()
    {
        Stage();
        var boulders = new List<GameObject>();
        var doubles = new List<GameObject>();
        // Boulders start at (-4, 2), (4, 2) and (-3, -2). The boss uses the first of these.
        float[] xs = { -4, 4, -3 }, ys = { 2, 2, -2 };
        for (int i = 0; i < 3; i++)
        {
            GameObject boulder = Make("Boulder" + (i + 1), xs[i], ys[i], "BossBoulder");
            boulder.AddComponent<BossBoulder>();
            Body(boulder, 10);
            boulder.AddComponent<Collider2D>();
            Sprite(boulder, 1.5f, 1.5f);
            // Each Heart sits at its boulder's position with the BoulderHeart tag and no body, so
            // contacts on a boulder reach its heart too.
            Make("Heart", xs[i], ys[i], "BoulderHeart", boulder).AddComponent<Collider2D>();
            boulders.Add(boulder);
            // Each double is placed at its boulder's position and linked back to it.
            doubles.Add(Double("BoulderDrop" + (i + 1), boulder));
        }

        // The boss starts on Boulder1, and its animation and attack children share that position.
        GameObject boss = Make("Boss", xs[0], ys[0], "Boss01");
        var bossUnit = boss.AddComponent<BossUnit01>();
        bossUnit.ListOfBouldersInput = boulders;
        bossUnit.PlayerUnit = player;
        boss.AddComponent<Collider2D>();
        GameObject bossAnim = Make("BossAnim", xs[0], ys[0], "Untagged", boss);
        var animScript = bossAnim.AddComponent<Boss01AnimScript>();
        animScript.LandingAnimPrefab = prefabs["LandingVFX"];
        animScript.GiantSlamPrefab = prefabs["SlamShot"];
        animScript.GiantSlamVFXPrefab = prefabs["SlamVFX"];
        bossAnim.AddComponent<Animator>();
        Sprite(bossAnim, 1, 1);
        var attacks = Make("BossAttacks", xs[0], ys[0], "Untagged", boss).AddComponent<BossAttacks>();
        attacks.BigBilePREFAB = prefabs["Bile"];
        attacks.WarningGiantSlamFeedback = prefabs["SlamWarning"];
        // Boss01Animator is handed the BossAnim object, not its Animator component.
        attacks.Boss01Animator = bossAnim;

        var director = Make("GameDirector").AddComponent<GameDirectorBoss01>();
        director.listOfFightQueue = Cards("Ready", "Fight");
        // The director receives the doubles in this list and the real boulders in BossBoulderUnits
        // below, in the same order.
        director.listOfBossBoulders = doubles;
        director.BossDouble = Double("BossDrop", boss);
        director.BellSFX = Clip("Bell");
        director.PlayerUI = playerUI;
        director.BossUnit = boss;
        director.BossBoulderUnits = boulders;
    }

    private static GameObject Double(string name, GameObject original)
    {
        // Made at the original's x and y with no parent. OriginalUnit is what SummonOriginalUnit
        // activates at the end of the drop.
        GameObject drop = Make(name, original.transform.position.x, original.transform.position.y);
        drop.AddComponent<GenericBoulderDrop>().OriginalUnit = original;
        drop.AddComponent<Animator>();
        return drop;
    }

    /// <summary>Scene 3: the prince, two cannons and their doubles, the gate and the shield boss.</summary>
    private static void Finale()
    {
        Stage();
        GameObject prince = Make("Prince", 0, 4);
        GameObject princeAnim = Make("PrinceAnim", 0, 4, "Untagged", prince);
        princeAnim.AddComponent<PrinceAnimControl>();
        princeAnim.AddComponent<Animator>();
        GameObject gate = Make("Gate", 0, 5.5f);
        gate.AddComponent<Animator>();
        gate.AddComponent<GateAnimScript>();

        var cannons = new List<GameObject>();
        var doubles = new List<GameObject>();
        foreach (string side in new[] { "Left", "Right" })
        {
            // The left cannon is at x = -6 and the right at x = 6, both at y = 3.5. Base and
            // Turret share that position.
            float x = side == "Left" ? -6 : 6;
            GameObject cannon = Make("Cannon" + side, x, 3.5f, "Cannon");
            cannon.AddComponent<CannonHeart>();
            cannon.AddComponent<Collider2D>();
            var attack = Make("Base", x, 3.5f, "Untagged", cannon).AddComponent<CannonAttack>();
            attack.PlayerUnit = player;
            attack.ArenaArea = arena;
            attack.delayDuration = 1;
            attack.CannonBallGenericPrefab = prefabs["CannonBall"];
            // Both ball fields take the CannonBall prefab.
            attack.CannonBallDEFLECTABLEPrefab = prefabs["CannonBall"];
            attack.BombPrefab = prefabs["Bomb"];
            attack.GiantBombPrefab = prefabs["GiantBomb"];
            GameObject turret = Make("Turret", x, 3.5f, "Untagged", cannon);
            turret.AddComponent<Animator>();
            turret.AddComponent<CannonAnim>().ShootSFX = Clip("Shoot");
            cannons.Add(cannon);
            GameObject cannonDouble = Make("CannonDouble" + side, x, 3.5f);
            cannonDouble.AddComponent<CannonAnimDoubles>().OriginalCannon = cannon;
            cannonDouble.AddComponent<Animator>();
            doubles.Add(cannonDouble);
        }
        // The health bar is a child of the player UI, and it follows cannons[0], which is
        // CannonLeft.
        var healthUI = Make("CannonHealth", 0, 0, "Untagged", playerUI).AddComponent<CannonHealthUIScript>();
        healthUI.HealthBarUI = Make("HealthBar", 0, 0, "Untagged", healthUI.gameObject);
        healthUI.HealthBarUI.AddComponent<Image>();
        healthUI.CannonHeartUnit = cannons[0];

        // Kept as a prefab as well, so "spawn BossDouble" can create one in this scene.
        GameObject bossDouble = Keep(Make("BossDouble"));
        bossDouble.AddComponent<Boss02AnimDoubleScript>();
        bossDouble.AddComponent<Animator>();

        var director = Make("GameDirector").AddComponent<GameDirectorFinale>();
        director.listOfFirstDialogues = Cards("Dialogue1", "Dialogue2", "Dialogue3", "Dialogue4", "Dialogue5");
        director.listOfFightQueue = Cards("Ready", "Fight");
        director.PlayerUICanvas = playerUI;
        director.PrinceUnit = prince;
        director.PrinceAnimator = princeAnim;
        director.ListOfOriginalCannons = cannons;
        director.ListOfCannonDoubles = doubles;
        director.trumphetSFX = Clip("Trumpet");
        director.BellSFX = Clip("Bell");
        director.GateUnit = gate;
        director.BossAnimDouble = bossDouble;
        // ShieldBoss comes from the dictionary that Prefabs filled during Stage.
        director.BossUnitPrefab = prefabs["ShieldBoss"];
    }
}
