/*
 * Keeps one mystery's play data for one slot in PlayerPrefs as pairs of copies: a stored copy that
 * matches what was last written, and a working copy that every getter reads and every setter
 * changes. initSaveData must run first; it fills both copies from the keys of the given mystery
 * and slot, and until then both ids are -1. The update calls copy working values into the stored
 * copy and write them, showing the save icon. resetSaveData clears the working copies and then
 * writes them through updateAllData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Play data of the current mystery in the selected slot: state and evaluation counters packed into
/// bit fields, story, marker and miss flags, questions and cards. Questions and Cards are named on
/// the mystery's save-data scene (SaveMysteryDataSetter). The setters change memory; the update calls
/// store what changed.
/// </summary>
[Serializable]
public class SaveMysteryData
{
	// Bit position of each field of the "MD" value.
	public enum eBit
	{
		/// <summary>
		/// State, HeartState and SubID take four bits each and the two flags one bit each
		/// (getUseBit), so the fields sit side by side in bits 0 to 13; for example, SubID lies in
		/// bits 8 to 11.
		/// </summary>
		State		= 0,
		HeartState	= 4,
		SubID		= 8,
		Pro2Collect	= 12,
		Dirty		= 13,
	}
	// Bit position of each field of the "EMD1" value.
	public enum eEvaluationBit1
	{
		/// <summary>
		/// The widths are CollectNumUseBit 7, AnswerNumUseBit 8 and DetectiveMinusUseBit 5, so the
		/// fields fill bits 0 to 19 without overlap: collected 0 to 127, answers 0 to 255, minus 0
		/// to 31.
		/// </summary>
		CollectNum		= 0,
		AnswerNum		= 7,
		DetectiveMinus	= 15,
	}
	// Bit position of each field of the "EMD2" value.
	public enum eEvaluationBit2
	{
		/// <summary>
		/// BreakNum and SleepNum take CountUseBit, 5 bits (0 to 31), and the two chain counts take
		/// ChainUseBit, 7 bits (0 to 127), filling bits 0 to 23.
		/// </summary>
		BreakNum				= 0,
		SleepNum				= 5,
		MaxChainCollectNum		= 10,
		CurrentChainCollectNum	= 17,
	}
	
	/// <summary>
	/// initSaveData gives each question its key by its index in this array, so reordering the array
	/// changes which saved value a question gets.
	/// </summary>
	public SaveQuestionData[]	Questions;
	public SaveCardData[]		Cards;
	/// <summary>
	/// initSaveData loads the flags of each id listed here, and these ids are the ones
	/// getMarkerKeys hands out.
	/// </summary>
	public int[]				MarkerParamIDs;
	
	public IEnumerator initSaveData(int mystery_id, int slot)
	{
		bEndSetup_	= false;
		mysteryID_	= mystery_id;
		slot_		= slot;
		
		// Both copies start equal, so nothing counts as changed until a setter runs; storeBitmap
		// compares the two copies to decide what to write.
		mysteryBitmap_.setValue( PlayerPrefs.GetInt( getSaveKey(SaveDataStrings.MysteryDataPrefixName) ) );
		evaluation1Bitmap_.setValue( PlayerPrefs.GetInt( getSaveKey(SaveDataStrings.Evaluation1MysteryDataPrefixName) ) );
		evaluation2Bitmap_.setValue( PlayerPrefs.GetInt( getSaveKey(SaveDataStrings.Evaluation2MysteryDataPrefixName) ) );
		tmpMysteryBitmap_.setValue( mysteryBitmap_.getValue() );
		tmpEvaluation1Bitmap_.setValue( evaluation1Bitmap_.getValue() );
		tmpEvaluation2Bitmap_.setValue( evaluation2Bitmap_.getValue() );
		
		loadFlag(flags_, tmpFlags_, FlagNum, SaveDataStrings.FlagPrefixName);
		loadFlag(missFlags_, tmpMissFlags_, MissFlagNum, SaveDataStrings.MissFlagPrefixName);
		// Marker flags of a previous mystery or slot are dropped, and then getMarkerFlag loads
		// each listed id into both dictionaries.
		markerFlags_.Clear();
		tmpMarkerFlags_.Clear();
		foreach(int id in MarkerParamIDs){
			getMarkerFlag(id);
		}
		markerParamID_ = PlayerPrefs.GetInt( getSaveKey(SaveDataStrings.LastMarkerParamIDPrefixName) );
		
		// Question i's key is the AnsFlag prefix, then the mystery, the slot and i in three
		// digits; for example, the fourth question's key ends in 003.
		for(int i=0; i<Questions.Length; i++){
			Questions[i].load( getSaveKey(SaveDataStrings.AnsFlagPrefixName) + i.ToString("D3") );
		}
		foreach(SaveCardData card in Cards){
			card.load(slot_);
		}
		
		bEndSetup_ = true;
		yield break;
	}
	
	public IEnumerator resetSaveData()
	{
		// Only the working copies are cleared here; updateAllData below writes them, and only the
		// parts that differ from the stored copies change in PlayerPrefs.
		tmpMysteryBitmap_.setValue(0);
		tmpEvaluation1Bitmap_.setValue(0);
		tmpEvaluation2Bitmap_.setValue(0);
		tmpFlags_ = new Flag(FlagNum);
		tmpMissFlags_ = new Flag(MissFlagNum);
		// The keys are copied to a list first because the loop assigns into the same dictionary it
		// would otherwise be enumerating.
		foreach(int id in new List<int>(tmpMarkerFlags_.Keys)){
			tmpMarkerFlags_[id] = new Flag(MarkerFlagNum);
		}
		markerParamID_ = 0;
		updateAllData();
		
		// Level and IsAppear are set as plain fields; the setLock call that follows saves all
		// three fields of the question at once.
		foreach(SaveQuestionData question in Questions){
			question.Level = 0;
			question.IsAppear = false;
			question.setLock(false);
		}
		// Each card is cleared in turn as its own coroutine on EventPlayer, so resetSaveData ends
		// only when the last card's coroutine ends.
		foreach(SaveCardData card in Cards){
			yield return EventPlayer.Instance.StartCoroutine( card.clearSaveData() );
		}
	}
	
	public bool isEndSetup()
	{
		return bEndSetup_;
	}
	
	/// <summary>
	/// Stores everything that changed since the last store.
	/// </summary>
	public void updateAllData()
	{
		// The bit values and flag units are written only where the working copy differs from the
		// stored one, while the marker parameter id is written every time.
		storeBitmap(mysteryBitmap_, tmpMysteryBitmap_, SaveDataStrings.MysteryDataPrefixName);
		storeBitmap(evaluation1Bitmap_, tmpEvaluation1Bitmap_, SaveDataStrings.Evaluation1MysteryDataPrefixName);
		storeBitmap(evaluation2Bitmap_, tmpEvaluation2Bitmap_, SaveDataStrings.Evaluation2MysteryDataPrefixName);
		updateFlagData();
		updateMissFlagData();
		updateMarkerFlagData();
		updateLastMarkerParamIDData();
		foreach(SaveCardData card in Cards){
			card.updateSaveData();
		}
	}
	
	
	//----------------------------------questions and cards----------------------------//
	public SaveQuestionData getQuestionData(string name)
	{
		// Returns null when no question has the name; if names repeat, the first match wins.
		return Array.Find(Questions, question => question.Name == name);
	}
	
	public SaveCardData getCardData(string name)
	{
		return Array.Find(Cards, card => card.Name == name);
	}
	
	public int getOwningCard()
	{
		// Counts the cards whose isOwning is true, giving 0 for an empty Cards.
		return Array.FindAll(Cards, card => card.isOwning()).Length;
	}
	
	
	//----------------------------------state----------------------------//
	public eMainState StartState						{ get { return (eMainState)getMysteryValue(eBit.State); } }
	/// <summary>
	/// The raw four-bit value is cast as it is, so a stored number with no matching member still
	/// comes back as that number.
	/// </summary>
	public TalkParam.eFigureState HeartState			{ get { return (TalkParam.eFigureState)getMysteryValue(eBit.HeartState); } }
	public int SubID									{ get { return getMysteryValue(eBit.SubID); } }
	public bool Pro2Collect								{ get { return getMysteryValue(eBit.Pro2Collect) != 0; } }
	
	public void setStartState(eMainState state)					{ setMysteryValue(eBit.State, (int)state); }
	public void setHeartState(TalkParam.eFigureState state)		{ setMysteryValue(eBit.HeartState, (int)state); }
	public void setSubID(int id)								{ setMysteryValue(eBit.SubID, id); }
	public void setPro2Collect(bool flg)						{ setMysteryValue(eBit.Pro2Collect, flg ? 1 : 0); }
	public void setDirtyFlg(bool flg)							{ setMysteryValue(eBit.Dirty, flg ? 1 : 0); }
	
	/// <summary>
	/// Copies one field of the working copy into the stored copy and saves the whole stored int
	/// with the icon, even when nothing changed. Other fields set since the last store stay
	/// unsaved. useBit must be the field's width (1 for Pro2Collect and Dirty, 4 otherwise), or
	/// neighbouring bits are copied too or left out.
	/// </summary>
	public void updateMysteryData(eBit bit, int useBit)
	{
		storeField(mysteryBitmap_, tmpMysteryBitmap_, (int)bit, useBit, SaveDataStrings.MysteryDataPrefixName);
	}
	
	
	//----------------------------------evaluation----------------------------//
	public int CollectNum				{ get { return tmpEvaluation1Bitmap_.getValue((int)eEvaluationBit1.CollectNum, CollectNumUseBit); } }
	public int AnswerNum				{ get { return tmpEvaluation1Bitmap_.getValue((int)eEvaluationBit1.AnswerNum, AnswerNumUseBit); } }
	public int DetectiveMinus			{ get { return tmpEvaluation1Bitmap_.getValue((int)eEvaluationBit1.DetectiveMinus, DetectiveMinusUseBit); } }
	public int BreakNum					{ get { return tmpEvaluation2Bitmap_.getValue((int)eEvaluationBit2.BreakNum, CountUseBit); } }
	public int SleepNum					{ get { return tmpEvaluation2Bitmap_.getValue((int)eEvaluationBit2.SleepNum, CountUseBit); } }
	public int MaxChainCollectNum		{ get { return tmpEvaluation2Bitmap_.getValue((int)eEvaluationBit2.MaxChainCollectNum, ChainUseBit); } }
	public int CurrentChainCollectNum	{ get { return tmpEvaluation2Bitmap_.getValue((int)eEvaluationBit2.CurrentChainCollectNum, ChainUseBit); } }
	
	public void setCollectNum(int num)
	{
		tmpEvaluation1Bitmap_.setValue(num, (int)eEvaluationBit1.CollectNum, CollectNumUseBit);
	}
	public void setAnswerNum(int num)
	{
		tmpEvaluation1Bitmap_.setValue(num, (int)eEvaluationBit1.AnswerNum, AnswerNumUseBit);
	}
	public void setDetectiveMinusNum(int num)
	{
		tmpEvaluation1Bitmap_.setValue(num, (int)eEvaluationBit1.DetectiveMinus, DetectiveMinusUseBit);
	}
	/// <summary>
	/// The sum goes to setDetectiveMinusNum as it is; how a value past 31 fits the five bits is
	/// left to Bitmap.
	/// </summary>
	public void addDetectiveMinusNum(int num)
	{
		setDetectiveMinusNum(DetectiveMinus + num);
	}
	public void setBreakNum(int num)
	{
		tmpEvaluation2Bitmap_.setValue(num, (int)eEvaluationBit2.BreakNum, CountUseBit);
	}
	public void addBreakNum(int num)
	{
		setBreakNum(BreakNum + num);
	}
	public void setSleepNum(int num)
	{
		tmpEvaluation2Bitmap_.setValue(num, (int)eEvaluationBit2.SleepNum, CountUseBit);
	}
	public void addSleepNum(int num)
	{
		setSleepNum(SleepNum + num);
	}
	public void DBG_setMaxChainCollectNum(int num)
	{
		tmpEvaluation2Bitmap_.setValue(num, (int)eEvaluationBit2.MaxChainCollectNum, ChainUseBit);
	}
	public void setCurrentChainCollectNum(int num)
	{
		tmpEvaluation2Bitmap_.setValue(num, (int)eEvaluationBit2.CurrentChainCollectNum, ChainUseBit);
	}
	
	/// <summary>
	/// Works like updateMysteryData for the evaluation ints; for example,
	/// updateEvaluationData2(eEvaluationBit2.SleepNum, 5) stores only bits 5 to 9.
	/// </summary>
	public void updateEvaluationData1(eEvaluationBit1 bit, int useBit)
	{
		storeField(evaluation1Bitmap_, tmpEvaluation1Bitmap_, (int)bit, useBit, SaveDataStrings.Evaluation1MysteryDataPrefixName);
	}
	public void updateEvaluationData2(eEvaluationBit2 bit, int useBit)
	{
		storeField(evaluation2Bitmap_, tmpEvaluation2Bitmap_, (int)bit, useBit, SaveDataStrings.Evaluation2MysteryDataPrefixName);
	}
	
	
	//----------------------------------flags----------------------------//
	public void setFlag(int id, bool on)
	{
		setFlag(tmpFlags_, id, on);
	}
	public bool isFlagOn(int id)
	{
		return tmpFlags_.isFlagOn(id);
	}
	public void updateFlagData()
	{
		storeFlag(flags_, tmpFlags_, FlagNum, SaveDataStrings.FlagPrefixName);
	}
	
	public void setMissFlag(int id, bool on)
	{
		setFlag(tmpMissFlags_, id, on);
	}
	public bool isMissFlagOn(int id)
	{
		return tmpMissFlags_.isFlagOn(id);
	}
	public void updateMissFlagData()
	{
		storeFlag(missFlags_, tmpMissFlags_, MissFlagNum, SaveDataStrings.MissFlagPrefixName);
	}
	
	/// <summary>
	/// Marker flags belong to the current marker parameter id.
	/// </summary>
	public void setMarkerFlag(int id, bool on)
	{
		// The flag set of markerParamID_ is loaded on first use, so an id outside MarkerParamIDs
		// also gets its own entry, which updateMarkerFlagData then stores.
		setFlag(getMarkerFlag(markerParamID_), id, on);
	}
	public bool isMarkerFlagOn(int id)
	{
		return getMarkerFlag(markerParamID_).isFlagOn(id);
	}
	public void updateMarkerFlagData()
	{
		// Every key of markerFlags_ also has an entry in tmpMarkerFlags_, because getMarkerFlag
		// fills both together.
		foreach(int id in markerFlags_.Keys){
			storeFlag(markerFlags_[id], tmpMarkerFlags_[id], MarkerFlagNum, SaveDataStrings.MarkerLookFlgPrefixName + id.ToString("D5"));
		}
	}
	// The mystery's own markers; one only read through the current ID is not among them.
	public void getMarkerKeys(ref List<int> keys)
	{
		// Appends to keys and keeps whatever the caller already put there.
		keys.AddRange(MarkerParamIDs);
	}
	public int getTmpMarkerParamID()
	{
		return markerParamID_;
	}
	public void setMarkerParamID(int id)
	{
		// Changes memory only; updateLastMarkerParamIDData or updateAllData writes it.
		markerParamID_ = id;
	}
	public void updateLastMarkerParamIDData()
	{
		// Written with no change check and no save icon, unlike the other stores.
		PlayerPrefs.SetInt( getSaveKey(SaveDataStrings.LastMarkerParamIDPrefixName), markerParamID_ );
	}
	
	
	//----------------------------------internal----------------------------//
	const int CollectNumUseBit		= 7;
	const int AnswerNumUseBit		= 8;
	const int DetectiveMinusUseBit	= 5;
	const int CountUseBit			= 5;
	const int ChainUseBit			= 7;
	const int StateUseBit			= 4;
	
	// Flag units of 32 flags: story flags, miss flags 0 to 95 and each marker's flags 0 to 63.
	const uint FlagNum			= EventParam.FlagNum / 32;
	const uint MissFlagNum		= 3;
	const uint MarkerFlagNum	= 2;
	
	/// <summary>
	/// Both stay -1 until initSaveData runs, and getSaveKey formats them as they are.
	/// </summary>
	int		mysteryID_ = -1;
	int		slot_ = -1;
	bool	bEndSetup_;
	int		markerParamID_;
	
	Bitmap	mysteryBitmap_			= new Bitmap();
	Bitmap	tmpMysteryBitmap_		= new Bitmap();
	Bitmap	evaluation1Bitmap_		= new Bitmap();
	Bitmap	tmpEvaluation1Bitmap_	= new Bitmap();
	Bitmap	evaluation2Bitmap_		= new Bitmap();
	Bitmap	tmpEvaluation2Bitmap_	= new Bitmap();
	
	Flag	flags_			= new Flag(FlagNum);
	Flag	tmpFlags_		= new Flag(FlagNum);
	Flag	missFlags_		= new Flag(MissFlagNum);
	Flag	tmpMissFlags_	= new Flag(MissFlagNum);
	/// <summary>
	/// Keyed by marker parameter id; getMarkerFlag adds entries, and only initSaveData removes
	/// them.
	/// </summary>
	Dictionary<int, Flag>	markerFlags_	= new Dictionary<int, Flag>();
	Dictionary<int, Flag>	tmpMarkerFlags_	= new Dictionary<int, Flag>();
	
	// e.g. "MD" for mystery 2 in slot 1 is "MD002001".
	string getSaveKey(string prefix)
	{
		return prefix + mysteryID_.ToString("D3") + slot_.ToString("D3");
	}
	
	// The two flags take one bit, the other fields four.
	static int getUseBit(eBit bit)
	{
		return (bit == eBit.Pro2Collect || bit == eBit.Dirty) ? 1 : StateUseBit;
	}
	
	int getMysteryValue(eBit bit)
	{
		return tmpMysteryBitmap_.getValue((int)bit, getUseBit(bit));
	}
	
	void setMysteryValue(eBit bit, int val)
	{
		tmpMysteryBitmap_.setValue(val, (int)bit, getUseBit(bit));
	}
	
	void storeField(Bitmap bitmap, Bitmap tmpBitmap, int bit, int useBit, string prefix)
	{
		// Only this field's bits are copied, so the stored int keeps its other fields as last
		// stored.
		bitmap.setValue(tmpBitmap.getValue(bit, useBit), bit, useBit);
		PlayerPrefs.SetInt( getSaveKey(prefix), bitmap.getValue() );
		SaveIcon.Instance.show();
	}
	
	void storeBitmap(Bitmap bitmap, Bitmap tmpBitmap, string prefix)
	{
		// Because whole ints are compared, one store writes every changed field of that value at
		// once.
		if(bitmap.getValue() != tmpBitmap.getValue()){
			bitmap.setValue(tmpBitmap.getValue());
			PlayerPrefs.SetInt( getSaveKey(prefix), bitmap.getValue() );
			SaveIcon.Instance.show();
		}
	}
	
	static void setFlag(Flag flag, int id, bool on)
	{
		if(on){
			flag.FlagOn(id);
		} else {
			flag.FlagOff(id);
		}
	}
	
	Flag getMarkerFlag(int id)
	{
		// Only tmpMarkerFlags_ is checked, since both dictionaries gain an id together. The keys
		// are the marker prefix, the id in five digits, the mystery, the slot and the unit; for
		// example, id 12 of mystery 2 in slot 1 gives unit 0 the key prefix + 00012 + 002001 +
		// 000.
		if(!tmpMarkerFlags_.ContainsKey(id)){
			markerFlags_[id] = new Flag(MarkerFlagNum);
			tmpMarkerFlags_[id] = new Flag(MarkerFlagNum);
			loadFlag(markerFlags_[id], tmpMarkerFlags_[id], MarkerFlagNum, SaveDataStrings.MarkerLookFlgPrefixName + id.ToString("D5"));
		}
		return tmpMarkerFlags_[id];
	}
	
	void loadFlag(Flag flag, Flag tmpFlag, uint num, string prefix)
	{
		// Both copies get the same values, so a freshly loaded set has no pending change.
		for(int i=0; i<num; i++){
			int val = PlayerPrefs.GetInt( getSaveKey(prefix) + i.ToString("D3") );
			flag.setByteValue(i, val);
			tmpFlag.setByteValue(i, val);
		}
	}
	
	// Only the flag units that changed are written, as with the global flags.
	void storeFlag(Flag flag, Flag tmpFlag, uint num, string prefix)
	{
		for(int i=0; i<num; i++){
			int val = tmpFlag.getByteValue(i);
			if(val != flag.getByteValue(i)){
				flag.setByteValue(i, val);
				PlayerPrefs.SetInt( getSaveKey(prefix) + i.ToString("D3"), val );
				SaveIcon.Instance.show();
			}
		}
	}
}
