using System;
public class DestroyedTerrain : UnityEngine.MonoBehaviour
{
    public DestroyedTerrain ()
    {
    }

    public void Start ()
    {
        // Collects rigidbodies from this object and its children, so a rigidbody on the root is
        // pushed, and gets its obstacle and debris, too.
        UnityEngine.Component[] list = this.gameObject.GetComponentsInChildren (typeof(UnityEngine.Rigidbody));
        foreach (UnityEngine.Component o in list) {
            ((UnityEngine.Rigidbody) o.GetComponent (typeof(UnityEngine.Rigidbody))).AddForce (new UnityEngine.Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f)) * 200);
            o.gameObject.AddComponent (typeof(AiObstacle));
            o.gameObject.AddComponent (typeof(Debris));
        }
    }

    public void Update ()
    {
    }
}
