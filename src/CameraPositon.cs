/// <summary>
/// Camera waypoint holding the field of view, default 30, that cameraTrigger blends toward.
/// </summary>
public class CameraPositon : UnityEngine.MonoBehaviour
{
    public float fieldOfView;

    public CameraPositon ()
    {
        this.fieldOfView = 30f;
    }

    public void Start ()
    {
    }

    public void Update ()
    {
    }
}
