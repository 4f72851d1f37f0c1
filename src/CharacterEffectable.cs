/*
 * Adds health regeneration, a hurt sound and analytics events to Effectable. `lastHealth` keeps
 * the previous frame's health so an event fires only when health enters a new quarter.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CharacterEffectable : Effectable {
    public float healthRegen = 5;
    public AudioClip hurtSound;
    private float lastHealth;

    public override void Awake () {
        base.Awake();
        lastHealth = health;
    }

    public override void Update () {
        base.Update();
        // MoveTowards stops at `maxHealth`. For example, regen 5 at 0.02 s adds 0.1.
        if (health < maxHealth)
            health = Mathf.MoveTowards(health, maxHealth, Time.deltaTime * healthRegen);
        // The bands are (0,25%], (25,50%], (50,75%] and (75,100%]. An event fires for the current
        // band only if last frame's health was outside it. With a max of 100, dropping from 55 to
        // 40 reports "between 25% and 50%". Health of exactly 0 is in no band.
        int healthPieces = 4;
        for (int i = 0; i < healthPieces; i++) {
            float lpart = (1f/healthPieces)*i;
            float rpart = (1f/healthPieces)*(i+1);
            if (health <= maxHealth*lpart || health > maxHealth*rpart)
                continue;
            if (lastHealth > maxHealth*lpart && lastHealth <= maxHealth*rpart)
                continue;
            Lumos.Event("Player is between " + (100f*lpart) + "% and " + (100f*rpart) + "% health", Time.timeSinceLevelLoad, true);
        }
        lastHealth = health;
    }

    public override float DoEffect (WeaponEffect eff) {
        float dmg = base.DoEffect(eff);
        // The threshold is drawn fresh each hit at 2–10% of max. With a max of 100, a 6-point hit
        // plays the sound only when the draw is below 6.
        if (dmg > maxHealth * UnityEngine.Random.Range(0.02f, 0.1f)) {
            audio.pitch = 0.7f + UnityEngine.Random.Range(0f, 0.15f);
            audio.volume = 0.7f;
            audio.PlayOneShot(hurtSound);
        }
        return dmg;
    }

    /// <summary>
    /// Empty; CharacterScript handles death once health reaches 0.
    /// </summary>
    public override void Death() {
    }
}
