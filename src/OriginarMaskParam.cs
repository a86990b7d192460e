/// <summary>
/// Mask-time override: MaskTime is used only when UseThisMaskTime is set, and otherwise the mask's
/// default time.
/// </summary>
[System.Serializable]
public class OriginarMaskParam
{
	public bool UseThisMaskTime = false;
	public float MaskTime = MaskParam.Default_FadeDurationTime;
	
	public float getMaskTime()
	{
		return UseThisMaskTime ? MaskTime : MaskParam.Default_FadeDurationTime;
	}
}
