using UnityEngine;
using System.Collections;

/// <summary>
/// The screen fade: a full-screen colour whose alpha goes to 1 on fade out and to 0 on fade in.
/// </summary>
public class Fade
{
	static Color color_ = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	
	public static void setColor(Color color)
	{
		color_ = color;
	}
	
	public static Color getColor()
	{
		return color_;
	}
	
	public static IEnumerator startFadeOut(float time)
	{
		return moveValue(color_.a, 1.0f, time, alpha => color_.a = alpha);
	}
	
	public static IEnumerator startFadeIn(float time)
	{
		return moveValue(color_.a, 0.0f, time, alpha => color_.a = alpha);
	}
	
	/// <summary>
	/// Moves a value from one end to the other over time seconds of game time, a step each frame.
	/// </summary>
	public static IEnumerator moveValue(float from, float to, float time, System.Action<float> set)
	{
		for(float t = 0.0f; t < time; t += Time.deltaTime){
			set(from + (to - from) * t / time);
			yield return null;
		}
		set(to);
	}
}
