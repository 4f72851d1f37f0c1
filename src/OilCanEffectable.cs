/// <summary>
/// Extends Effectable's per-frame update by turning on fireObj's particle emission once the sibling
/// OilCan has ignited.
/// </summary>
public class OilCanEffectable : Effectable
{
    public OilCanEffectable ()
    {
    }

    public void Update ()
    {
        base.Update ();
        if (fireObj && ((OilCan) this.GetComponent (typeof(OilCan))).ignited) {
            ((UnityEngine.ParticleSystem) fireObj.GetComponent (typeof(UnityEngine.ParticleSystem))).enableEmission = true;
        }
    }
}
