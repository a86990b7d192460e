/// <summary>
/// Sales packages; each sells a set of languages (PackageParam).
/// </summary>
public enum ePackage
{
	Invalid,
	Japan,
	Worldwide,
}
