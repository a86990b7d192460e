using UnityEngine;
using System.Collections;

/// <summary>
/// Draws a message that may carry EZ GUI colour tags such as "[#000000]" in the text on its object.
/// </summary>
public class ColorMessageDraw : MonoBehaviour
{
	public void drawMessageString(string message)
	{
		GetComponent<SpriteText>().Text = message;
	}
}
