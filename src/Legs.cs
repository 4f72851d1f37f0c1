/*
 * An empty component that forces a Rigidbody onto its object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class Legs : MonoBehaviour {
}
