/// <summary>
/// One workshop part icon's state: the highlight that WorkshopScreen fades out.
/// </summary>
[System.Serializable]
public class WorkshopPartIcon
{
	public float addedTransparency;
}
