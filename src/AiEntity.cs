/*
 * Holds this object's place on the node graph, which CharacterScript refreshes every frame.
 */
using UnityEngine;

[System.Serializable]
public class AiEntity : MonoBehaviour {
    public AiNodePos npos;

    public virtual void Start () {
    }

    public virtual void Update () {
    }

}
