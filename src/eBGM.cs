/// <summary>
/// Music tracks by number; CommonSndPlayer.BGMClips holds each at its number. Invalid is no track.
/// </summary>
public enum eBGM
{
	Invalid = -1,
}
