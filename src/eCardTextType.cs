/// <summary>
/// The texts of a suspect card that level up; Default and Max are bounds, not types.
/// </summary>
public enum eCardTextType
{
	Default = -1,
	Text,
	Title,
	Name,
	Age,
	Category,
	Max,
}
