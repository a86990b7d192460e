using System;

/// <summary>
/// A condition on one story flag of the current mystery: it applies when the flag is IsOn.
/// </summary>
[Serializable]
public class FlagParam
{
	public int	FlagID;
	public bool	IsOn = true;
	
	public bool isApply()
	{
		SaveMysteryData data = SaveDataMediator.Instance.getCurrentMysteryData();
		return data != null && data.isFlagOn(FlagID) == IsOn;
	}
}
