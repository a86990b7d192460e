using UnityEngine;

public class DebugMenuTrriger : MonoBehaviour 
{
	private const float Length = 100.0f;

	private Rect biginRect;
	private Rect endRect;
	private bool isRected_ = false;

	private void	OnCommandTrigger(){
		DebugMenuFactory.Instance.SetTrigger(isTrrigerStandalone() || isTrrigerAndroid() || isTrrigerCommon());
	}

	private bool isTrrigerStandalone()
	{
		return false;
	}
	
	private bool isTrrigerAndroid()
	{
		#if UNITY_ANDROID
		if(Input.GetKeyDown(KeyCode.Menu)){
			return true;
		}
		#endif
		return false;
	}

	private bool isTrrigerCommon()
	{
		if (Input.GetMouseButtonUp(0))
		{
			updateRect();
			if (isRected_ && endRect.Contains(Input.mousePosition))
			{
				isRected_ = false;
				return true;
			}
			else if (biginRect.Contains(Input.mousePosition))
			{
				isRected_ = true;
			}
			else
			{
				isRected_ = false;
			}
		}
		
		return false;
	}

	private void updateRect()
	{
		setRect(ref biginRect, 0, Screen.height - Length, Length, Screen.height);
		setRect(ref endRect, Screen.width - Length, Screen.height - Length, Screen.width, Screen.height);

	}

	private void setRect(ref Rect rect, float x, float y, float w, float h)
	{
		rect.x = x;
		rect.y = y;
		rect.width = w;
		rect.height = h;

	}
}
