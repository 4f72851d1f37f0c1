/*
 * A VisualEffect with no additions; it inherits the timed despawn.
 */
using System;
[System.Serializable]
public class ShockDamageEffect : VisualEffect {

}
