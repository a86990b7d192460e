using UnityEngine;
using System.Collections;

/// <summary>
/// The font a scene draws its messages in; setResource hands it to MessageResource.
/// </summary>
public class MessageResourceSetter : MonoBehaviour
{
	public TextAsset	Font;
	public Material		FontMaterial;
	
	public void setResource()
	{
		MessageResource.Instance.setFont(Font, FontMaterial);
	}
}
