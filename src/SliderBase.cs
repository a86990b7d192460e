using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the sliders: play runs each time the slider's value changes while the delegate is set.
/// </summary>
public abstract class SliderBase : MonoBehaviour
{
	protected UISlider slider_;
	
	protected void onAwake()
	{
		slider_ = GetComponent<UISlider>();
	}
	
	protected void setupDelegate()
	{
		slider_.SetValueChangedDelegate(valueChanged);
	}
	
	protected void resetDelegate()
	{
		slider_.SetValueChangedDelegate(null);
	}
	
	public abstract IEnumerator play(IUIObject obj);
	
	void valueChanged(IUIObject obj)
	{
		StartCoroutine(play(obj));
	}
}
