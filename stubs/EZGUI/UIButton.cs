// Stand-in for EZ GUI, the UI controls plug-in: a button keeps its control state and calls its
// value-changed delegates when the host taps it (Tap), as a player's touch would.
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
	GameObject gameObject { get; }
	string name { get; }
}

public class UIButton : MonoBehaviour, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		ACTIVE,
		DISABLED,
	}

	public bool controlIsEnabled = true;
	CONTROL_STATE state_ = CONTROL_STATE.NORMAL;
	EZValueChangedDelegate changed_;

	public CONTROL_STATE controlState
	{
		get { return state_; }
	}

	public void SetControlState(CONTROL_STATE state)
	{
		state_ = state;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed_ = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed_ += del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed_ -= del;
	}

	// A touch reaches only an enabled button on an active object.
	public void Tap()
	{
		if (gameObject.activeInHierarchy && controlIsEnabled && state_ != CONTROL_STATE.DISABLED && changed_ != null) {
			changed_(this);
		}
	}
}
