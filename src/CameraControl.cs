/*
 * Animates the attached camera from where it is when MoveCamera is called toward a target pose and
 * field of view. MoveCamera snapshots the current position, forward and field of view, stores the
 * targets and resets progress to 0. Update then blends position and field of view linearly and the
 * forward direction spherically, advancing progress each frame.
 */
using System;

public class CameraControl : UnityEngine.MonoBehaviour
{
    public Boolean isAnimating;
    public float anim;
    /// <summary>
    /// Progress gained per second, so 0.1 takes about ten seconds and a speed of 0.5 about two.
    /// </summary>
    public float animSpeed;
    public UnityEngine.Vector3 prevPos;
    public UnityEngine.Vector3 prevForward;
    public float prevFov;
    public UnityEngine.Vector3 targetPos;
    public UnityEngine.Vector3 targetForward;
    public float targetFov;

    public CameraControl ()
    {
        this.animSpeed = 0.1f;
        this.prevFov = 30f;
        this.targetFov = 30f;
    }

    public void Start ()
    {
    }

    public void Update ()
    {
        if (this.isAnimating) {
            // Clamping before the blend puts the last frame exactly on the target, which lets the
            // equality test below end the animation.
            if (this.anim > 1)
                this.anim = 1;
            this.transform.position = this.prevPos + (this.targetPos - this.prevPos) * this.anim;
            this.transform.forward = UnityEngine.Vector3.Slerp (this.prevForward, this.targetForward, this.anim);
            ((UnityEngine.Camera) this.GetComponent (typeof(UnityEngine.Camera))).fieldOfView = this.prevFov + (this.targetFov - this.prevFov) * this.anim;
            if (this.anim == 1)
                this.isAnimating = false;
            this.anim += this.animSpeed * UnityEngine.Time.deltaTime;
        }
    }

    public void MoveCamera (UnityEngine.Vector3 newPos, UnityEngine.Vector3 newForward, float newFov, float speed)
    {
        this.prevPos = this.transform.position;
        this.prevForward = this.transform.forward;
        this.prevFov = ((UnityEngine.Camera) this.GetComponent (typeof(UnityEngine.Camera))).fieldOfView;
        this.targetPos = newPos;
        this.targetForward = newForward;
        this.targetFov = newFov;
        this.anim = 0;
        this.isAnimating = true;
        this.animSpeed = speed;
    }
}
