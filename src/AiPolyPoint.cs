/*
 * A corner marker for an AiNode polygon, shown as an icon in the editor.
 */
using UnityEngine;

[System.Serializable]
public class AiPolyPoint : MonoBehaviour {

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public virtual void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "aipolypoint.tif", false);
    }
}
