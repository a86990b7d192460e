using UnityEngine;
using System.Collections;

/// <summary>
/// The screen flash: a full-screen colour whose alpha flashes up and back down.
/// </summary>
public class Flash
{
	static Color color_ = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	
	/// <summary>
	/// The colour of the next flash; the flash's own alpha is kept.
	/// </summary>
	public static void setColor(Color color)
	{
		color_ = new Color(color.r, color.g, color.b, color_.a);
	}
	
	/// <summary>
	/// Moves the alpha to the given value over time seconds: up when isIn, back down when not.
	/// </summary>
	public static IEnumerator flash(bool isIn, float alpha, float time)
	{
		return Fade.moveValue(color_.a, alpha, time, value => color_.a = value);
	}
}
