using UnityEngine;
using System.Collections;

/// <summary>
/// Helpers that change a SpriteText over time.
/// </summary>
public class OperateSpriteText
{
	/// <summary>
	/// Moves the text's alpha from one value to another over time seconds.
	/// </summary>
	public static IEnumerator AlphaFade(SpriteText target, float from, float to, float time)
	{
		Color color = target.color;
		return Fade.moveValue(from, to, time, alpha => target.SetColor(new Color(color.r, color.g, color.b, alpha)));
	}
}
