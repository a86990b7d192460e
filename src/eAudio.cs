/// <summary>
/// Sound kinds with their own volume: BGM and SE; All and Max name no single kind.
/// </summary>
public enum eAudio
{
	BGM,
	SE,
	All,
	Max,
}
