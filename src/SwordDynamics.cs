public class SwordDynamics : UnityEngine.MonoBehaviour
{
    public SwordDynamics ()
    {
    }

    public void Start ()
    {
        // The high limit stops Unity's default cap on angular velocity from clamping the blade
        // spin.
        this.rigidbody.maxAngularVelocity = 99999;
    }

    public void FixedUpdate ()
    {
        //direction the blade is facing relative to velocity
        float dir = UnityEngine.Vector3.Dot (this.rigidbody.velocity, this.transform.forward) >= 0 ? -1 : 1;
        //add torque to blade in the corresponding direction 
        this.rigidbody.AddTorque (UnityEngine.Vector3.Project (UnityEngine.Vector3.Cross (this.rigidbody.velocity, this.transform.forward * dir), this.transform.right) - UnityEngine.Vector3.Project (this.rigidbody.angularVelocity, this.transform.right));
    }

    public void OnTriggerEnter (UnityEngine.Collider other)
    {
    }
}
