
/// <summary>
/// Whether a record field cell shows text or a sprite; text is zero.
/// </summary>
public enum ERecordFieldCellContentType
{
	ContentType_Text,
	ContentType_Sprite
}
