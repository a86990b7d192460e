/// <summary>
/// Evaluation rank of a mystery, lowest first so that ranks compare with &lt;; None is no rank yet.
/// </summary>
public enum eRank
{
	None = 0,
	C,
	B,
	A,
	AA,
	Max,
}
