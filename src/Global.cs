using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PaymentInfo
{
	public string ProductID;
	public int[] PlayableMysteryIDs;
	private string price;

	public string getPrice()
	{
		return price;
	}

	public void setPrice(string p)
	{
		price = p;
	}
}
[System.Serializable]
public class CompleteInfo
{
	public	int [] MysteryIDs;
}
public class Global : MonoBehaviour 
{
	private static Global instance_ = null;

	[SerializeField]
	private string GooglePlayPublicKey;

	public bool EnableStopTrigger = false;
	private float prevTimeScale;

	public List<int> FreePlayMysteryIDs = new List<int>();

	[SerializeField]
	private List<PaymentInfo> iOSPaymentInfo = new List<PaymentInfo>();

	[SerializeField]
	private List<PaymentInfo> AndroidPaymentInfo = new List<PaymentInfo>();

	public List<CompleteInfo> CompleteInfo = new List<CompleteInfo>();

	public static Global Instance 
	{ 
		get 
		{
			if (instance_ == null)
			{
			}
			return instance_;
		}
	}

	public PaymentInfo getPaymentInfo(int index)
	{
		if (index >= getPaymentInfoNum())
		{
			return null;
		}
		if(index >= Bitmap.BIT_NUM)
		{
			return null;
		}
		return AndroidPaymentInfo[index];
	}

	public int getPaymentInfoNum()
	{
		return AndroidPaymentInfo.Count;
	}
	
	public string getGooglePlayPublicKey()
	{
		return GooglePlayPublicKey;
	}

	public CompleteInfo getCompleteInfo (int idx) {
		if (idx >= CompleteInfo.Count) {
			Debug.LogWarning("Invalid Access CompleteInfo !!!"+idx);
			return null;
		}

		return CompleteInfo [idx];
	}

	void Awake () 
	{
		if (instance_ == null) 
		{
			instance_ = this;
			DontDestroyOnLoad(this);
			prevTimeScale = Time.timeScale;
		}
		else
		{
			Destroy(gameObject);
		}		
	}
	
	// Use this for initialization
	IEnumerator Start () 
	{
		if (DebugMenuFactory.Instance != null)
		{
			StartCoroutine(updateInputStopTriggerToEditor());
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	private IEnumerator updateInputStopTriggerToEditor()
	{
		while(true)
		{
			if (EnableStopTrigger && isPressStopTrigger ())
			{
				prevTimeScale = Time.timeScale;
				Time.timeScale = 0f;
				yield return StartCoroutine(checkInputTriggerToEditor());
				Time.timeScale = prevTimeScale;
			}
			yield return null;
		}
	}
	
	private IEnumerator checkInputTriggerToEditor()
	{
		while (isRepeatStopTrigger())
		{
			if (isPressStepTrigger ())
			{
				Time.timeScale = prevTimeScale;
				yield return null;
				Time.timeScale = 0f;
			}
			yield return null;
		}
	}
	
	private bool isPressStopTrigger()
	{
		#if UNITY_EDITOR
		if (Input.GetKeyDown(KeyCode.Space))
		{
			return true;
		}
		#endif
		return false;
	}
	
	private bool isRepeatStopTrigger()
	{
		#if UNITY_EDITOR
		if(Input.GetKey(KeyCode.Space))
		{
			return true;
		}
		#endif
		return false;
	}

	private bool isPressStepTrigger()
	{
		#if UNITY_EDITOR
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			return true;
		}
		#endif
		return false;
	}
}
