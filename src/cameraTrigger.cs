/*
 * Moves a camera to one of two waypoints when the triggeror leaves this trigger, choosing by its
 * travel direction, then eases position, direction and field of view there over fixed steps.
 */
using System;

public class cameraTrigger : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform triggeror;
    public UnityEngine.Camera cam;
    public UnityEngine.Transform[] camPositions;
    public int currentCam;
    public Boolean isAnimating;
    public float annim;
    public float camSpeed;

    public cameraTrigger ()
    {
        this.camSpeed = 0.05f;
    }

    public void Start ()
    {
    }

    public void Update ()
    {
    }

    public void OnTriggerExit (UnityEngine.Collider other)
    {
        if (other.transform == this.triggeror) {
            this.isAnimating = true;
            this.annim = 0;
            // Leaving against this trigger's forward picks waypoint 0 and leaving along it picks
            // waypoint 1, so camPositions needs two entries.
            float dot = UnityEngine.Vector3.Dot (other.rigidbody.velocity.normalized, this.transform.forward);
            if (dot < 0) {
                UnityEngine.Debug.Log ("Triggered cam pos 1");
                this.currentCam = 0;
            } else {
                UnityEngine.Debug.Log ("Triggered cam pos 2");
                this.currentCam = 1;
            }
        }
    }

    public void FixedUpdate ()
    {
        if (this.isAnimating) {
            // Each step covers camSpeed / max(1 - annim, camSpeed) of the remaining gap: with
            // camSpeed 0.05 that is 0.05 at the start, 0.1 at annim 0.5 and the whole gap once 1 -
            // annim falls to camSpeed, so the camera arrives about when annim reaches 1.
            float wFactor = 1 / UnityEngine.Mathf.Max (1 - this.annim, this.camSpeed);
            this.cam.transform.position = this.cam.transform.position + (this.camPositions[this.currentCam].position - this.cam.transform.position) * (wFactor * this.camSpeed);
            this.cam.transform.forward = UnityEngine.Vector3.Slerp (this.cam.transform.forward, this.camPositions[this.currentCam].forward, wFactor * this.camSpeed);
            // The target field of view comes from the CameraPositon on the chosen waypoint.
            this.cam.fieldOfView = this.cam.fieldOfView + (((CameraPositon) this.camPositions[this.currentCam].GetComponent (typeof(CameraPositon))).fieldOfView - this.cam.fieldOfView) * wFactor * this.camSpeed;
            if (this.annim >= 1)
                this.isAnimating = false;
            else
                this.annim += this.camSpeed;
        }
    }
}
