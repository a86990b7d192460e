/// <summary>
/// Sound effects by number; CommonSndPlayer.SEClips holds each at its number.
/// </summary>
public enum eSE
{
	SE_003_Dicede	= 3,
	SE_004_Return	= 4,
}
