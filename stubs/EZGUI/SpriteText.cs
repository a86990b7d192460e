// Stand-in for EZ GUI, the UI controls plug-in: a text sprite keeps its text, font and size; nothing
// is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float characterSize = 1f;
	public TextAsset font;
	public Material fontMaterial;
	public Color color = new Color(1f, 1f, 1f, 1f);

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetFont(TextAsset newFont, Material newMaterial)
	{
		font = newFont;
		fontMaterial = newMaterial;
	}

	public void SetColor(Color newColor)
	{
		color = newColor;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}
