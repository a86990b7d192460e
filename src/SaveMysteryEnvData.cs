/*
 * Holds one slot's status of one mystery in a single PlayerPrefs int: seven one-bit flags in bits
 * 0 to 6 and two four-bit ranks in bits 8 to 11 and 12 to 15. The constructor reads the int once,
 * getters read the bitmap in memory, and each setter writes the whole int back.
 */
using UnityEngine;

/// <summary>
/// One slot's status of one mystery: appear, playing, clear and the other flags, and the rank.
/// Every set is stored at once under "MDE" + mystery id + slot.
/// </summary>
public class SaveMysteryEnvData
{
	public SaveMysteryEnvData(int mysteryID, int slot)
	{
		// Mystery 3 in slot 0 gives the prefix followed by 003000. An absent key reads as 0, so a
		// new status has every flag off and both ranks 0.
		key_ = SaveDataStrings.MysteryEnvDataPrefixName + mysteryID.ToString("D3") + slot.ToString("D3");
		bitmap_.setValue( PlayerPrefs.GetInt(key_) );
	}
	
	public bool IsAppear			{ get { return bitmap_.getFlg((int)eBit.Appear); } }
	public bool IsPlaying			{ get { return bitmap_.getFlg((int)eBit.Playing); } }
	public bool IsClear				{ get { return bitmap_.getFlg((int)eBit.Clear); } }
	public bool IsNewClear			{ get { return bitmap_.getFlg((int)eBit.NewClear); } }
	public bool IsOncePlayed		{ get { return bitmap_.getFlg((int)eBit.OncePlayed); } }
	public bool IsArriveQuestion	{ get { return bitmap_.getFlg((int)eBit.ArriveQuestion); } }
	public bool IsUnLock			{ get { return bitmap_.getFlg((int)eBit.UnLock); } }
	/// <summary>
	/// The four bits are cast as read, so values from 0 to 15 can come back.
	/// </summary>
	public eRank Rank				{ get { return (eRank)bitmap_.getValue((int)eBit.Rank, RankUseBit); } }
	public eRank PrevRank			{ get { return (eRank)bitmap_.getValue((int)eBit.PrevRank, RankUseBit); } }
	
	public void setAppearFlg(bool flg)			{ setFlg(eBit.Appear, flg); }
	public void setPlayingFlg(bool flg)			{ setFlg(eBit.Playing, flg); }
	public void setClearFlg(bool flg)			{ setFlg(eBit.Clear, flg); }
	public void setNewClearFlg(bool flg)		{ setFlg(eBit.NewClear, flg); }
	public void setOnePlayedFlg(bool flg)		{ setFlg(eBit.OncePlayed, flg); }
	public void setArriveQuestionFlg(bool flg)	{ setFlg(eBit.ArriveQuestion, flg); }
	public void setUnLockFlg(bool flg)			{ setFlg(eBit.UnLock, flg); }
	
	/// <summary>
	/// isForce shows the save icon in any state, as the debug menu asks.
	/// </summary>
	public void setRank(eRank rank, bool isForce)
	{
		bitmap_.setValue((int)rank, (int)eBit.Rank, RankUseBit);
		save(isForce);
	}
	public void setPrevRank(eRank rank, bool isForce)
	{
		bitmap_.setValue((int)rank, (int)eBit.PrevRank, RankUseBit);
		save(isForce);
	}
	
	public void resetSaveData()
	{
		// This zeroes the ranks as well as the flags.
		bitmap_.setValue(0);
		save(false);
	}
	
	
	//----------------------------------internal----------------------------//
	enum eBit
	{
		/// <summary>
		/// The members after Appear count up, so Playing is 1 and UnLock is 6; bit 7 is left unused
		/// before Rank.
		/// </summary>
		Appear			= 0,
		Playing,
		Clear,
		NewClear,
		OncePlayed,
		ArriveQuestion,
		UnLock,
		
		Rank			= 8,
		PrevRank		= 12,
	}
	const int RankUseBit = 4;
	
	Bitmap	bitmap_ = new Bitmap();
	string	key_;
	
	void setFlg(eBit bit, bool flg)
	{
		bitmap_.setFlg((int)bit, flg);
		save(false);
	}
	
	/// <summary>
	/// The value is written either way; isForce only chooses between showForce and show for the
	/// icon.
	/// </summary>
	void save(bool isForce)
	{
		PlayerPrefs.SetInt(key_, bitmap_.getValue());
		
		if(isForce){
			SaveIcon.Instance.showForce();
		} else {
			SaveIcon.Instance.show();
		}
	}
}
