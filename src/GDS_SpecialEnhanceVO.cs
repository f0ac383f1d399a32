/// <summary>
/// A card that enhances in a special way when fed (GDSVO.specialEnhance, keyed by card id): it
/// raises the leader addLvl levels, or else adds addExp experience.
/// </summary>
public class GDS_SpecialEnhanceVO
{
	public int addLvl;
	public float addExp;
}
