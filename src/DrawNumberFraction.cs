using UnityEngine;
using System.Collections;

/// <summary>
/// Draws "numerator/denominator" in the text on its object.
/// </summary>
public class DrawNumberFraction : MonoBehaviour
{
	public int CurrentNumerator;
	public int Denominator;
	
	SpriteText text_;
	
	// Use this for initialization
	void Awake()
	{
		text_ = GetComponent<SpriteText>();
	}
	
	public void draw()
	{
		text_.Text = CurrentNumerator + "/" + Denominator;
	}
}
