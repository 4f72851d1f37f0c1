/*
 * Holds the equipped weapon. FixedUpdate applies torque to its root part, Update fires abilities
 * from the mouse buttons, and SwapWeapon builds a new weapon through GameController's assembler
 * and joints it to the hand.
 */
using UnityEngine;

[System.Serializable]
public class CharacterWeapon : MonoBehaviour {
    public Rigidbody hand;
    public GameController control;
    public WeaponSegment weapon;
    public float rotationForce = 1;
    public float rotationDamper = 1;
    public Rigidbody weaponHolderPrefab;

    public virtual void Awake() {
        control = FindObjectOfType(typeof(GameController)) as GameController;
    }

    public virtual void Start() {
        hand = (GetComponent(typeof(CharacterControl)) as CharacterControl).hand;
    }

    public virtual void FixedUpdate() {
        if (weapon) {
            Vector3 tDir = (weapon.rootPart.transform.position - transform.position).normalized;
            // The torque axis is perpendicular to the outward direction and the root's down axis.
            // Its size is the sine of the angle between them, so it is zero when they line up.
            Vector3 force = Vector3.Cross(tDir, -weapon.rootPart.transform.up);
            weapon.rootPart.rigidbody.AddTorque(force * rotationForce);
            // Damping applies only while spinning against the torque axis. It is proportional to
            // that component of angular velocity.
            if (Vector3.Dot(weapon.rootPart.rigidbody.angularVelocity, force) < 0) {
                weapon.rootPart.rigidbody.AddTorque(Vector3.Project(weapon.rootPart.rigidbody.angularVelocity, force) * -rotationDamper);
            }
        }
    }

    public virtual void Update() {
        if (weapon && control.focus == GameFocus.Game) {
            // Mouse button i triggers ability set i, for buttons 0 to 2.
            for (int i = 0; i < 3; i++) {
                if (Input.GetMouseButtonDown(i))
                    weapon.DoAllAbilities(i);
            }
        }
    }

    public virtual void SwapWeapon(WeaponConfig newWeapon) {
        // The hand is read again here because SwapWeapon may be called before Start.
        hand = (GetComponent(typeof(CharacterControl)) as CharacterControl).hand;
        if (weapon != null) weapon.DestroyWeapon();
        weapon = (FindObjectOfType(typeof(GameController)) as GameController).assembler.CreateWeapon(newWeapon, hand.transform.position);
        (hand.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint).connectedBody = weapon.rootPart.rigidbody;
    }

}
