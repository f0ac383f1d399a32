/// <summary>
/// Body of "showOTATextureDialog": the downloaded texture the dialog shows.
/// </summary>
public class OTATextureDialogVO
{
	public string textureName;
}
