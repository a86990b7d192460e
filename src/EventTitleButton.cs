using UnityEngine;
using System.Collections;

/// <summary>
/// The main scene's button back to the title, whose state events change.
/// </summary>
public class EventTitleButton : MonoBehaviour
{
	public void setControlState(UIButton.CONTROL_STATE state)
	{
		GetComponent<UIButton>().SetControlState(state);
	}
}
