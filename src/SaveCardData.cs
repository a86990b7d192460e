/*
 * Keeps one card's owning flag, gorgeous-sheet flag and per-text-type levels packed into a single
 * PlayerPrefs int per slot. Setters change only a working copy of the bitmap. updateSaveData
 * writes that copy and shows the save icon when it differs from the stored one. load and
 * clearSaveData refresh the public fields from the bitmap.
 */
using System;
using UnityEngine;
using System.Collections;


[Serializable]
public class SaveCardData
{
	public string		Name;
	
	public bool			IsOwning;
	public bool			IsGorgeousSheet;
	/// <summary>
	/// Decoded from the bitmap: the level for text-type index i sits in bits 2+2i and 3+2i, so each
	/// level reads back as 0 to 3.
	/// </summary>
	public int[]		Levels = new int[(int)eCardTextType.Max];

	public void load(int slot)
	{
		slot_		= slot;
		
		bitmap_		= PlayerPrefs.GetInt( getSaveKey() );
		// Both copies start equal, so updateSaveData writes nothing until a setter changes the
		// working copy.
		tmpBitmap_	= bitmap_;
		
		update();
	}
	
	public IEnumerator clearSaveData()
	{
		bitmap_ = 0;
		tmpBitmap_ = 0;
		
		PlayerPrefs.SetInt(getSaveKey(), bitmap_);
		
		update();
		
		yield break;
	}
	
	
	public int getLv(eCardTextType type)
	{
		if(type <= eCardTextType.Default || type >= eCardTextType.Max){
			Debug.LogWarning("eCardTextType Invalid : " + type);
			return 0;
		}
		
		int typeI = (int)type;
		return Levels[typeI];
	}
	
	public bool isOwning()
	{
		return IsOwning;	
	}
	public bool isGorgeousSheet()
	{
		return IsGorgeousSheet;	
	}
	
	public void setLv(eCardTextType type, int lv)
	{
		if(type <= eCardTextType.Default || type >= eCardTextType.Max){
			Debug.LogWarning("eCardTextType Invalid : " + type);
			return;
		}
		
		int typeI = (int)type;


		Levels[typeI] = lv;
		
		// For type index 1 this gives bit 4, so the level fills bits 4 and 5.
		int bit = (int)eBit.TextLv + typeI*LevelUseBit;
		setValue(Levels[typeI], bit, LevelUseBit);

	}
	
	public void setOwning(bool flg)
	{
		IsOwning = flg;
		
		setFlg((int)eBit.Owning, IsOwning);
	}
	public void setGorgeousSheet(bool flg)
	{
		IsGorgeousSheet = flg;
		
		setFlg((int)eBit.GorgeousSheet, IsGorgeousSheet);
	}

	public void updateSaveData()
	{
		if(tmpBitmap_ != bitmap_){
			bitmap_ = tmpBitmap_;
			
			
			PlayerPrefs.SetInt(getSaveKey(), bitmap_);
			
			SaveIcon.Instance.show();
			
			Debug.Log("SaveDataUpdate : "+ getSaveKey());
		}
	}
	
	
	//----------------------------------internal----------------------------//
	enum eBit
	{
		Owning 		= 0,
		GorgeousSheet 	= 1,
		
		TextLv		= 2,
	}
	const int LevelUseBit = 2;

	int		tmpBitmap_ = 0;
	int		bitmap_ = 0;
	
	
	void update()
	{
		IsOwning 	 = getFlg((int)eBit.Owning);
		IsGorgeousSheet	 = getFlg((int)eBit.GorgeousSheet);
		
		for(int i=0; i<(int)eCardTextType.Max; i++){
			int bit = (int)eBit.TextLv + i * LevelUseBit; 
			
			Levels[i] = getValue(bit, LevelUseBit);
		}
	}
	
	
	void setFlg(int bit, bool en)
	{
		if(en){
			tmpBitmap_ |= (1<<bit);
		} else {
			tmpBitmap_ &= ~(1<<bit);
		}
	}
	
	bool getFlg(int bit)
	{
		if( (tmpBitmap_ & (1<<bit) ) != 0 ){
			return true;
		}
		
		return false;
	}
	
	int getValue(int bit, int useBit)
	{
		int ret = 0;
		
		for(int i=0; i<useBit; i++){
			if(getFlg(bit+i)){
				ret += 1<<i;
			}
		}
		
		return ret;
	}
	
	void setValue(int val, int bit, int useBit)
	{
		for(int i=0; i<useBit; i++){
			setFlg(bit+i, false);
		}
		
		// Only the low useBit bits of val are written, so 5 (binary 101) is stored as 1. Zero or a
		// negative value leaves the cleared bits at 0.
		if(val!=0){
			int cnt = 0;
			while(val>0){
				setFlg(bit+cnt, (val%2)!=0);
				val /= 2;
				cnt ++;
				if(cnt == useBit){
					break;
				}
			}
		}
	}

	
	int slot_ = -1;
	string getSaveKey()
	{
		if(slot_ == -1){
			Debug.LogWarning("Slot Not Set");
		}
		
		// With slot 2 the key is Name followed by "002".
		return Name + slot_.ToString("D3");
	}
}
