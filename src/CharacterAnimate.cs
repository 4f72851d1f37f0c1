/*
 * Each frame, turns the leg and body models and drives their animations from
 * LandMovement.groundMovement and the hand that CharacterControl created. The hand is fetched in
 * Start, after CharacterControl's Awake has made it. `grip` is cleared before each use below, so
 * `direction` is 1, the legs face `facingDirection`, and the body's rotation equals `legLook`.
 */
using UnityEngine;

[System.Serializable]
public class CharacterAnimate : MonoBehaviour {
    private Transform legModel;
    private Transform bodyModel;
    private LandMovement landMovement;
    public Vector3 facingDirection = Vector3.forward;
    public Transform hand;
    public float gripSpeed = 1;
    public float grip = 0;

    public virtual void Awake() {
        legModel = transform.FindChild("LegsModel");
        bodyModel = transform.FindChild("BodyModel");
        landMovement = GetComponent(typeof(LandMovement)) as LandMovement;
    }

    public virtual void Start() {
        hand = (GetComponent(typeof(CharacterControl)) as CharacterControl).hand.transform;
    }

    public virtual void Update() {
        Animation legAnimation = legModel.GetComponent(typeof(Animation)) as Animation;
        Animation bodyAnimation = bodyModel.GetComponent(typeof(Animation)) as Animation;
        Vector3 armDirection = (hand.transform.position - transform.position).normalized;
        Vector3 armDirectionSide = Vector3.Cross(armDirection, Vector3.up).normalized;
        float spin = 0;
        WeaponSegment weapon = ((CharacterWeapon)GetComponent(typeof(CharacterWeapon))).weapon;
        if(weapon) spin = Vector3.Project(weapon.rootPart.rigidbody.angularVelocity, Vector3.up).magnitude;
        grip = 0;
            // Turns toward flat movement at rate speed × deltaTime: speed 5 at 0.02 s gives t =
            // 0.1. With no movement, t is 0 and the facing holds.
            facingDirection = Vector3.Slerp(facingDirection, Vector3.Exclude(Vector3.up, landMovement.groundMovement).normalized, landMovement.groundMovement.magnitude * Time.deltaTime);
            legAnimation.CrossFade("run", 0.3f);
            Vector3 facing = (landMovement.groundMovement.magnitude > 0)?landMovement.groundMovement.normalized:Vector3.forward;
            float direction = (grip > 0.5f) ? ((Vector3.Dot(facing, armDirection) > 0) ? 1 : -1) : 1;
            Quaternion bodyLook = Quaternion.LookRotation(armDirection);
            Quaternion legLook = Quaternion.Slerp(Quaternion.LookRotation(facingDirection, Vector3.up), bodyLook, grip * 0.5f);
            legModel.transform.rotation = legLook;
            // Run playback scales with ground speed, so a speed of 10 plays at 1×.
            legAnimation["run"].speed = landMovement.groundMovement.magnitude * 0.1f * direction;
            bodyAnimation.CrossFade("slowSpin", 0.3f);
            // The sign tells which side of the facing direction the hand is on.
            float holderDir = (Vector3.Dot(facingDirection, armDirectionSide) >= 0) ? 1 : -1;
            // The angle divided by 360 maps 0–180° onto a normalised time of 0–0.5. For example, a
            // hand 90° to one side gives ±0.25.
            float bodySpin = Mathf.Lerp((Vector3.Angle(facingDirection, armDirection) / 360f) * holderDir, 0, grip);
            bodyAnimation["slowSpin"].normalizedTime = bodySpin;
            bodyModel.transform.rotation = Quaternion.Slerp(legLook, bodyLook, grip);
    }
}
