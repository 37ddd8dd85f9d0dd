/*
 * Builds the prefabs that the stage scripts instantiate or are handed, and registers each one by
 * name through Keep. Stage runs this before it makes the player. Stage then reads GroundShatter
 * and JumpImpact, and the stage builders read Mantis, Snips, Hops, Bile, SlamShot, SlamVFX,
 * LandingVFX, SlamWarning, CannonBall, Bomb, GiantBomb and ShieldBoss, so each must be kept under
 * exactly that name. Where one prefab holds another, the held one is built first: a deflected shot
 * before the shot that points to it, and the bomb shot, warning zone and explosion before both
 * bombs.
 */
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The prefabs that the scripts instantiate, and the ones spawned as an editor would.</summary>
    private static void Prefabs()
    {
        // Effect makes the object, adds DestroyVFXOnCall and keeps it, so Stage can read these two
        // back from the dictionary right after this method returns.
        Effect("GroundShatter");
        Effect("JumpImpact");
        EnemyPrefabs();

        // Boss 01: bile, its shattered deflection, slam warning, slam shot and effects.
        GameObject shattered = Keep(Shot("ShatteredBile"));
        shattered.AddComponent<ShatteredBile>().forceToRock = 2;
        // Bile carries the DeflectableAtk tag, and its DeflectedObject points at the ShatteredBile
        // kept just above.
        GameObject bile = Keep(Shot("Bile", "DeflectableAtk"));
        bile.AddComponent<BigBileBehaviour>().DeflectedObject = shattered;
        bile.AddComponent<BileFlyingForward>().BulletSpeed = 5;
        Keep(Make("SlamWarning")).AddComponent<DestroyIfBossIsFalling>();
        Keep(Shot("SlamShot")).AddComponent<BossSlam>();
        Effect("SlamVFX");
        Effect("LandingVFX");

        // Finale: cannon balls, bombs, giant bombs and the shield bosses.
        GameObject deflected = Keep(Shot("DeflectedBall"));
        // Effect both keeps Smoke as a prefab of its own and returns it, so smokePrefab refers to
        // that same kept object.
        deflected.AddComponent<DeflectedAtkAUTOTRACK>().smokePrefab = Effect("Smoke");
        // CannonBall is built the same way as Bile, with the same two behaviours and speed 5, but
        // it deflects into DeflectedBall.
        GameObject ball = Keep(Shot("CannonBall", "DeflectableAtk"));
        ball.AddComponent<BigBileBehaviour>().DeflectedObject = deflected;
        ball.AddComponent<BileFlyingForward>().BulletSpeed = 5;
        GameObject bombShot = Keep(Shot("BombShot"));
        bombShot.AddComponent<BileFlyingForward>();
        bombShot.AddComponent<GenericDestroyIfLeaveArena>();
        GameObject warning = Keep(Make("WarningZone", 0, 0, "WarningZone"));
        GameObject explosion = Keep(Make("Explosion"));
        // Set writes the private field by name through reflection, so "explosionSFX" must match
        // the field on DestroyThisFunction exactly.
        Set(explosion.AddComponent<DestroyThisFunction>(), "explosionSFX", Clip("Explosion"));
        // Bomb and GiantBomb both take the BombPoints tag and share one shot, one warning zone and
        // one explosion prefab. Only the behaviour class and the name of its animation field
        // differ.
        var bomb = Keep(Make("Bomb", 0, 0, "BombPoints")).AddComponent<BombExplosion>();
        bomb.ExplosionPrefab = bombShot;
        bomb.WarningZonePrefab = warning;
        bomb.ExplosionAnimPrefab = explosion;
        var giantBomb = Keep(Make("GiantBomb", 0, 0, "BombPoints")).AddComponent<BigMamaExplosion>();
        giantBomb.ExplosionPrefab = bombShot;
        giantBomb.WarningZonePrefab = warning;
        giantBomb.BigMamaExplosionANIMPrefab = explosion;
        // Runs last. Finale reads ShieldBoss from the dictionary once Stage has returned.
        ShieldBossPrefabs();
    }

    /// <summary>
    /// Each enemy follows the same order: Enemy, then its AI component, then its field values, then
    /// Finish. Finish overwrites speed and spdCompens on every EnemyAI, so those two can't be set
    /// here before it.
    /// </summary>
    private static void EnemyPrefabs()
    {
        // The AI is added immediately after the object is made, so it comes first among the
        // enemy's components, as Finish's note requires.
        var mantis = Enemy("Mantis").AddComponent<MantisAI>();
        mantis.targetDist = 1.5f;
        Finish(mantis);

        var snips = Enemy("Snips").AddComponent<SnipsAI>();
        snips.targetDist = 2;
        snips.distThresh = 2.5f;
        snips.chargeCD = 2;
        snips.escMulti = 50;
        Finish(snips);
        // The AudioSource is added after Finish, so it comes after the body, collider and sprite
        // that Finish adds.
        Set(snips, "audioSource", Audio(snips.gameObject));

        var hops = Enemy("Hops").AddComponent<HopsAI>();
        hops.duration = 2;
        hops.targetDist = 2;
        hops.aggroDist = 5;
        hops.escMulti = 50;
        hops.atkCD = 2;
        Finish(hops);
        Set(hops, "audioSource", Audio(hops.gameObject));

        // ShooterBile is built before the Shooter because thrownItem must refer to it.
        GameObject thrown = Keep(Shot("ShooterBile"));
        thrown.AddComponent<BileFlyingForward>().BulletSpeed = 5;
        thrown.AddComponent<DestroyIfLeaveWorldLimit>();
        var shooter = Enemy("Shooter").AddComponent<ShooterAI>();
        shooter.thrownItem = thrown;
        Finish(shooter);
        // The shooter's Animator goes on this child, which is why Finish skips its own Animator
        // for ShooterAI. OffSetRotation keeps the sprite upright while the enemy turns.
        GameObject shooterSprite = Make("ShooterSprite", 0, 0, "Untagged", shooter.gameObject);
        shooterSprite.AddComponent<Animator>();
        shooterSprite.AddComponent<OffSetRotation>();
        Set(shooterSprite.AddComponent<ShooterAnimController>(), "audioSource", Audio(shooterSprite));

        Finish(Enemy("EnemyUnit").AddComponent<EnemyUnit>());
    }

    /// <summary>
    /// Every enemy is tagged Enemy, placed at the origin and kept as a prefab under its name.
    /// </summary>
    private static GameObject Enemy(string name)
    {
        return Keep(Make(name, 0, 0, "Enemy"));
    }

    /// <summary>The AI comes first on an enemy: a hole disables the first behaviour it finds. The
    /// shooter's Animator sits on its sprite child.</summary>
    private static void Finish(BumperUNIT unit)
    {
        // Only EnemyAI units get movement values and an Animator. Any other BumperUNIT, such as
        // EnemyUnit here if it isn't an EnemyAI, gets just the body, collider and sprite.
        if (unit is EnemyAI)
        {
            ((EnemyAI)unit).speed = 10;
            ((EnemyAI)unit).spdCompens = 1;
            if (!(unit is ShooterAI)) unit.gameObject.AddComponent<Animator>();
        }
        Body(unit.gameObject, 1);
        unit.gameObject.AddComponent<Collider2D>();
        Sprite(unit.gameObject, 1, 1);
    }

    private static void ShieldBossPrefabs()
    {
        // The children below are made with the boss as parent. Make calls Host.MakePrefab on any
        // child whose root is among the kept prefabs.
        var boss = Keep(Make("ShieldBoss")).AddComponent<BossGrpAI>();
        ShieldBossValues(boss);
        GameObject defBoss = Make("DefBoss", 0, 0, "DefBoss", boss.gameObject);
        defBoss.AddComponent<Collider2D>();
        defBoss.AddComponent<Animator>();
        Set(defBoss.AddComponent<BossAnimScript>(), "audioSource", Audio(defBoss));
        GameObject body = Make("Body", 0, 0, "Untagged", boss.gameObject);
        body.AddComponent<Collider2D>();
        boss.bodyTrigger = body.AddComponent<BodyTriggerSc>();
        // The shield sits 0.8 above the boss. It has no body of its own, so Runner's enter, stay
        // and exit on the boss reach it as well.
        GameObject shield = Make("Shield", 0, 0.8f, "Untagged", boss.gameObject);
        shield.AddComponent<Collider2D>();
        boss.shieldTrigger = shield.AddComponent<ShieldTriggerSc>();

        // Hole drops a DefBoss collider's parent, and ParentShield follows the DefBoss child.
        var oldBoss = Keep(Make("OldShieldBoss")).AddComponent<Boss02AI>();
        // The same six values, mass and sprite as the newer boss, set by reflection because the
        // two classes share no field declarations shown here.
        ShieldBossValues(oldBoss);
        oldBoss.gameObject.AddComponent<Collider2D>();
        // This DefBoss child holds only a collider and its tag.
        Make("DefBoss", 0, 0, "DefBoss", oldBoss.gameObject).AddComponent<Collider2D>();
        GameObject oldShield = Make("OldShield", 0, 0, "Untagged", oldBoss.gameObject);
        oldBoss.shieldTrigger = oldShield.AddComponent<ShieldTrigger>();
        oldShield.AddComponent<ParentShield>();
        oldShield.AddComponent<CounterBehaviour>();
        // The shield gets a body of its own. Runner's Touch therefore doesn't pass contacts on the
        // old boss through to it; it must be touched directly.
        Body(oldShield, 1);
        oldShield.AddComponent<Collider2D>();
    }

    /// <summary>Both shield bosses take the same inspector values, body and sprite.</summary>
    private static void ShieldBossValues(MonoBehaviour boss)
    {
        // Each name must be a public instance field of type float on both boss classes. GetField
        // with no flags finds only public fields, and SetValue fails on a missing or int field.
        var values = new (string, float)[] { ("speed", 10), ("sensitivity", 5), ("multiplier", 3), ("rotatemulti", 3), ("ChargeCD", 2), ("targetDist", 3) };
        foreach ((string field, float value) in values) boss.GetType().GetField(field).SetValue(boss, value);
        Body(boss.gameObject, 4);
        Sprite(boss.gameObject, 1.5f, 1.5f);
    }
}
