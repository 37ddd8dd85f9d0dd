/*
 * Enemy variant of BumperUNIT that starts its knockback level at the minimum. Contact with the
 * player triggers the knockback bar, and a hit from a player attack halts regeneration.
 */
using UnityEngine;

public class EnemyUnit : BumperUNIT
{
    private bool debugToggle;

    private void Start() {
        rb = GetComponent<Rigidbody2D>();
        CurrentkbLvl = kbMinLimit;
    }

    protected override void Update() {
        base.Update();

        // Keypad1 toggles logging of the knockback level on every frame.
        if (Input.GetKeyDown(KeyCode.Keypad1)) {
            debugToggle = !debugToggle;
        }

        if (debugToggle) {
            Debug.Log("Enemy KB LVL: " + CurrentkbLvl);
        }
    }
    private void OnCollisionEnter2D(Collision2D Collision) {

        if(Collision.gameObject.tag == "Player") {
            KnockBackBarEffect();
        }

        if(Collision.gameObject.tag== "PlayerAttack") {
            RegenerationHalt();
        }
    }
}
