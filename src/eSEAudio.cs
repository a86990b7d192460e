/// <summary>
/// Channels that sound effects play on.
/// </summary>
public enum eSEAudio
{
	OneShot1,
}
