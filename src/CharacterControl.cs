/*
 * Turns mouse and keys into a hand position and leg speed relative to the main camera. Awake
 * creates the hand so that other components can read it in Start.
 */
using UnityEngine;

[System.Serializable]
public class CharacterControl : MonoBehaviour {
    public Vector3 handPos = Vector3.zero;
    public Rigidbody handPrefab;
    public Rigidbody hand;
    public bool controllable = true;
    private LandMovement landMovement;
    private Transform pov;
    public float rotationForce = 1;

    public virtual void Awake() {
        landMovement = GetComponent(typeof(LandMovement)) as LandMovement;
        pov = Camera.mainCamera.transform;
        hand = (Rigidbody)Instantiate(handPrefab, transform.position, Quaternion.identity);
        Debug.Log("hand created!");
    }

    public virtual void Start() {
        hand.isKinematic = true;
        Screen.lockCursor = true;
    }

    public virtual void Update() {
        Vector3 povSide = Vector3.Cross(Vector3.up, pov.forward).normalized;
        // up × (up × forward) points backward along the flat ground, so the minus signs below turn
        // forward input into forward motion.
        Vector3 povFlat = Vector3.Cross(Vector3.up, povSide).normalized;

        // The mouse nudges the direction, then normalising holds the hand 0.9 × 1.5 = 1.35 units
        // from the body. A zero handPos with no mouse input stays zero.
        if(controllable) handPos = (handPos + (((Input.GetAxis("Mouse Y")* -povFlat) + (Input.GetAxis("Mouse X") * povSide)) * 0.2f)).normalized * 0.9f;
        hand.position = transform.position + handPos*1.5f;
        if(controllable) landMovement.legsSpeed = (Input.GetAxis("Horizontal") * povSide) - (Input.GetAxis("Vertical") * povFlat);
        else landMovement.legsSpeed = Vector3.zero;
    }
}
