/*
 * Per-frame glue for the player. Start registers it with every beacon, and Update keeps the
 * AiEntity's graph position current. When health reaches 0, Update plays the death sound, tells
 * GameController, logs an event and destroys both the character and its hand.
 */
using UnityEngine;

[RequireComponent(typeof(AiEntity))]
[System.Serializable]
public class CharacterScript : MonoBehaviour {
    private AiEntity ent;
    private AiController ctr;
    public GameController controller;
    private CharacterEffectable eff;
    public AudioClip PlayerDeathSound;

    public virtual void Awake() {
        ent = GetComponent(typeof(AiEntity)) as AiEntity;
        ctr = FindObjectOfType(typeof(AiController)) as AiController;
        controller = FindObjectOfType(typeof(GameController)) as GameController;
        eff = GetComponent(typeof(CharacterEffectable)) as CharacterEffectable;
    }

    public virtual void Start() {
        ctr.TrackObject(transform);
    }

    public virtual void Update() {
        // Looked up again from the world position each frame. Off the graph, the result has a null
        // node.
        ent.npos = AiController.GetNodePosFromVec(transform.position);
        if (eff.health <= 0) {
            if (PlayerDeathSound != null) {
                // Played at the spot, not on this object, which is destroyed this frame.
                AudioSource.PlayClipAtPoint(PlayerDeathSound, transform.position);
            }
            controller.PlayerDeath();
            Lumos.Event("Player died", Time.timeSinceLevelLoad);
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so GetComponent still works here. The
            // hand is a separate instantiated object and must be destroyed on its own.
            Destroy((GetComponent(typeof(CharacterWeapon)) as CharacterWeapon).hand.gameObject);
        }
    }

}
