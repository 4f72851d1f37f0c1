/*
 * Holds a barrier direction, normalized on Start, and draws it in the editor when the object is
 * selected.
 */
using System;

public class LevelBarrier : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 barrierNormal;

    public LevelBarrier ()
    {
    }

    public void Start ()
    {
        this.barrierNormal.Normalize ();
    }

    public void Update ()
    {
    }

    public void OnDrawGizmosSelected ()
    {
        // The ray is half as long as the scene camera's distance, so it keeps a similar on-screen
        // size while zooming.
        UnityEngine.Gizmos.DrawRay (this.transform.position, this.barrierNormal.normalized * UnityEngine.Vector3.Distance (UnityEngine.Camera.current.transform.position, this.transform.position) * 0.5f);
    }
}
