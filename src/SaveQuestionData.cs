using System;
using UnityEngine;

/// <summary>
/// One question of a mystery: its level and appear and lock flags, stored at once on every set.
/// Name is set on the mystery's save-data scene; the fields are edited directly by the debug menu.
/// </summary>
[Serializable]
public class SaveQuestionData
{
	public string	Name;
	public int		Level;
	public bool		IsAppear;
	public bool		IsLock;
	
	public void load(string key)
	{
		key_ = key;
		bitmap_.setValue( PlayerPrefs.GetInt(key_) );
		
		Level		= bitmap_.getValue((int)eBit.Level, LevelUseBit);
		IsAppear	= bitmap_.getFlg((int)eBit.Appear);
		IsLock		= bitmap_.getFlg((int)eBit.Lock);
	}
	
	public int getLevel()
	{
		return Level;
	}
	public bool isAppear()
	{
		return IsAppear;
	}
	public bool isLock()
	{
		return IsLock;
	}
	
	public void setLevel(int level)
	{
		Level = level;
		save();
	}
	public void setAppear(bool flg)
	{
		IsAppear = flg;
		save();
	}
	public void setLock(bool flg)
	{
		IsLock = flg;
		save();
	}
	
	
	//----------------------------------internal----------------------------//
	enum eBit
	{
		Level	= 0,
		Appear	= 2,
		Lock	= 3,
	}
	const int LevelUseBit = 2;
	
	Bitmap	bitmap_ = new Bitmap();
	string	key_;
	
	void save()
	{
		bitmap_.setValue(Level, (int)eBit.Level, LevelUseBit);
		bitmap_.setFlg((int)eBit.Appear, IsAppear);
		bitmap_.setFlg((int)eBit.Lock, IsLock);
		
		PlayerPrefs.SetInt(key_, bitmap_.getValue());
		
		SaveIcon.Instance.show();
	}
}
