// Stand-in for EZ GUI, the UI controls plug-in: the scroll list, its items, the slider and the UI
// manager's drag threshold. The host drags a slider by setting its Value.
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
}

public class UIScrollList : MonoBehaviour
{
	public bool touchScroll = true;
	public GameObject[] sceneItems;

	public IUIListObject GetItem(int index)
	{
		return index < sceneItems.Length ? sceneItems[index].GetComponent<IUIListObject>() : null;
	}

	// Nothing is drawn, so there is no scroll position to move.
	public void ScrollToItem(int index, float scrollTime)
	{
	}
}

public class UISlider : MonoBehaviour, IUIObject
{
	public float defaultValue;
	float value_;
	EZValueChangedDelegate changed_;

	// A new value tells the value-changed delegate, as a drag of the thumb does.
	public float Value
	{
		get { return value_; }
		set {
			value_ = value;
			if (changed_ != null) {
				changed_(this);
			}
		}
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed_ = del;
	}
}

public class UIManager : MonoBehaviour
{
	public static UIManager instance;
	public float dragThreshold = 8f;

	void Awake()
	{
		instance = this;
	}
}
