using UnityEngine;


/// <summary>
/// Sixteen global flag units of 32 flags per slot; edits go to tmpFlags and are stored by updateFlagData.
/// </summary>
public class SaveGlobalFlagData
{
	public const uint FlagNum = 16;
	
	//内部管理 -----------------------------
	Flag	flags	= new Flag(FlagNum);
	Flag	tmpFlags	= new Flag(FlagNum);
	
	public void setFlag(int id, bool on)
	{
		if(on){
			tmpFlags.FlagOn(id);
		} else {
			tmpFlags.FlagOff(id);
		}
	}
	
	
	public bool isFlagOn(int id)
	{
		return tmpFlags.isFlagOn(id);
	}
	
	
	public void updateFlagData(int slot)
	{
		string prefix = SaveDataStrings.GlobalFlagPrefixName;
		
		for(int i=0; i<FlagNum; i++)
		{
			int tmp_val = tmpFlags.getByteValue(i);
			int val = flags.getByteValue(i);
			
			// Only changed units are written, each showing the save icon.
			if(val != tmp_val){
				Debug.Log("GlobalFlagUpdate!!!!");
				flags.setByteValue(i, tmp_val);
				
				SaveIcon.Instance.show();
				
				string key = prefix + i.ToString("D5") + slot.ToString("D3");
				PlayerPrefs.SetInt(key, tmp_val);
				
			}
		}
	}
	
	public void load(int slot)
	{
		for(int i=0; i<FlagNum; i++)
		{
			string key = SaveDataStrings.GlobalFlagPrefixName + i.ToString("D5") + slot.ToString("D3");
			int val = PlayerPrefs.GetInt(key);
			
			flags.setByteValue(i, val);
			// Both copies get the loaded value so nothing counts as changed after load.
			tmpFlags.setByteValue(i, val);
		}
	}
	
	public void resetData(int slot)
	{
		for(int i=0; i<FlagNum; i++)
		{
			tmpFlags.setByteValue(i, 0);
		}
		
		// Writes only units that differ from the in-memory copy, so reset alone may store nothing.
		updateFlagData(slot);
	}
}
