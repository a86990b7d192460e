/*
 * Drives one question marker in a scene. The object's name decides whether it is the criminal
 * marker or a normal one. Awake finds the arrow, mystery, clear, touch and touch-icon children by
 * name, and onStart loads level, appear and lock state from the current mystery save data, sets
 * child visibility and fills the texts. After that, LateUpdate keeps the idle cursor and
 * touch-icon loops running and OnEnable restores visibility. Other code changes state through
 * setLock, setAppear and setLevel, which write to save data only when asked, and plays clips
 * through playAnimation by AnimeType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestionSetting : MainObjBase {		
	/// <summary>
	/// Indexes mysteryRenders_; Max only sizes the array and is rejected by setCriminalMaterial.
	/// </summary>
	public enum MatType {
		Criminal = 0,
		Unknown = 1,

		Max
	}
	
	public enum ObjType {
		Clear = 0,
		Mystery = 1,
		Arrow = 2,
		Touch = 3,
		TouchIcon = 4,
		MysteryText = 5,
		ClearText = 6,		
		CriminlAnime = 7,		
	}
	
	/// <summary>
	/// Indexes spriteTexts_; Max sizes the array.
	/// </summary>
	enum TextType {
		Text = 0,
		ClearText = 1,
		
		Max
	}
		
	public enum Type {
		Invalid = 0,
		Normal,
		Criminal,
	}
	
	/// <summary>
	/// Keys into animDic_, which playAnimation and isPlayingAnimation index unchecked; every
	/// current value has an entry.
	/// </summary>
	public enum AnimeType {
		Clear = 0,
		Touch,
		CTouch,
		TouchIcon,
		MysteryIn,
		ArrowIn,
		TouchIn,
		MysteryOut,		
		ArrowOut,
		TouchOut,
		Criminal,
	}
		
	GameObject arrowObj_ = null;
	GameObject mysteryObj_ = null;	
	GameObject touchObj_ = null;	
	GameObject clearObj_ = null;
	/// <summary>
	/// Material sources for the criminal marker, filled in Awake from renderers whose names contain
	/// "mat", in hierarchy order: the first found serves MatType.Criminal and the second
	/// MatType.Unknown.
	/// </summary>
	MeshRenderer[] mysteryRenders_;
	GameObject touchIcon_;
	/// <summary>
	/// Prefix for the mystery in and out clips: "upper" or "lower" on normal markers and empty on
	/// the criminal one, so MysteryIn plays e.g. "upper_tag_in".
	/// </summary>
	string mysteryAnimeName_ = string.Empty;
	
	/// <summary>
	/// Stays locked until onStart loads the saved value.
	/// </summary>
	bool isLock_ = true;
	bool isAppear_ = false;
	int level_;
	
	SaveQuestionData quesSaveData_ = null;

	Dictionary<AnimeType, string> animDic_ = new Dictionary<AnimeType, string>();
		
	SpriteText[] spriteTexts_ = new SpriteText[(int)TextType.Max];
	
	private Type type_ = Type.Normal;
	
	Animation clearAnime_ = null;
	Animation touchAnime_ = null;
	Animation touchIconAnime_ = null;
	Animation arrowAnime_ = null;
	Animation mysteryAnime_ = null;
	Animation criminalAnime_ = null;
	
	SaveDataMediator saveData_ = null;
	
    /// <summary>
    /// Only seeds fields, the clip-name table and the arrays; no scene objects are touched here.
    /// </summary>
    public QuestionSetting()
    {
	    mysteryRenders_ = new MeshRenderer[(int)(MatType.Max)];
		
		mysteryAnimeName_	= string.Empty;
		
		isLock_ = true;		
				
		var temp = new Dictionary<AnimeType, string>();
		
		// The mystery entries are suffixes joined to mysteryAnimeName_; all other entries are full
		// clip names.
		temp.Add( AnimeType.MysteryIn , "_tag_in" );
		temp.Add( AnimeType.MysteryOut , "_tag_out" );
		temp.Add( AnimeType.ArrowIn , "arrow_in" );
		temp.Add( AnimeType.ArrowOut , "arrow_out" );
		temp.Add( AnimeType.TouchIn , "touch_in" );
		temp.Add( AnimeType.TouchOut , "touch_out" );
		temp.Add( AnimeType.Clear , "clear_icon01" );
		temp.Add( AnimeType.TouchIcon , "tap_icon" );
		temp.Add( AnimeType.Touch , "touch_cursor01" );	
		temp.Add( AnimeType.CTouch , "touch_cursor02" );
		
		// CRIMINAL		
		temp.Add( AnimeType.Criminal , "unknown_icon_mask" );
				
		animDic_ = temp;
		
	
		spriteTexts_ = new SpriteText[(int)(TextType.Max)];
    }

	/// <summary>
	/// Applies the cached appear and lock flags to the children; on the criminal marker the lock
	/// flag also picks the unknown or criminal material and hides the criminal animation object.
	/// </summary>
	void setup()
	{
		setActiveObject( ObjType.Mystery , isAppear_ );
		setActiveObject( ObjType.Touch , isAppear_ );
		setActiveObject( ObjType.Arrow , isAppear_ );
		
		if( type_ == Type.Normal )
		{
			setActiveObject( ObjType.Clear , !isLock_ );
		}
		else
		{
			setCriminalMaterial( (isLock_)? MatType.Unknown : MatType.Criminal );
			
			setActiveObject( ObjType.TouchIcon , !isLock_ );
			setActiveObject( ObjType.CriminlAnime , false );
			
		}
	}
		
	public override void headSetup()
	{		
		setup();
	}

	void Awake() 
	{
		// Paired with the letgo call at the end of onStart.
		pleaseWait();
			
		// Normal markers take a number from the name: the text after the last underscore, skipping
		// one character, is parsed, so a name ending "_x3" gives 3 and "lower", while "_x2" gives
		// "upper"; text that is not a number makes int.Parse throw.
		if(gameObject.name.Contains("ques_00"))
		{
			type_ = Type.Criminal;
		}
		else		
		{
			type_ = Type.Normal;
			
			int idx = name.LastIndexOf("_");
			string part_num = name.Substring(idx+2);
			int partNo = int.Parse( part_num );
			if( partNo >= 3 )
			{
				mysteryAnimeName_ = "lower";
			}
			else
			{
				mysteryAnimeName_ = "upper";
			}
		}
		
		// Children are matched by name substring in hierarchy order, so when several match the
		// last one wins; "touch_icon" is tested before "touch" because both contain "touch", and
		// names with "text" are kept out of the mystery match.
		Transform[] trans = GetComponentsInChildren<Transform>(true);
		foreach( var tran in trans )
		{
			if( tran.name.Contains("arrow") )
			{
				arrowObj_ = tran.gameObject;
			}
			else if( tran.name.Contains("mystery") && !(tran.name.Contains("text")) )
			{
				mysteryObj_ = tran.gameObject;

				for( int i=0; i<tran.childCount;++i )
				{
					var child = tran.GetChild( i );
					
					if( type_ == Type.Criminal )
					{
						if( child.name == "unknown_icon_mask" )
						{
							criminalAnime_ = child.GetComponent<Animation>();
							
							// Filling stops with a warning once both slots are taken and another
							// renderer is still left.
							var renders = mysteryObj_.GetComponentsInChildren<MeshRenderer>(true);
							int m = 0;
							foreach( var render in renders )
							{
								if( mysteryRenders_.Length <= m )
								{
									Debug.LogWarning("Material Num Over!!");
									break;
								}
								
								if( render.name.Contains("mat") )
								{
									mysteryRenders_[m++] = render;
								}
							}
						}
					}
					else if( child.name.Contains("clear_null") ) 
					{
						clearObj_ = child.gameObject;
					}
				}
			}
			else  if( tran.name.Contains("touch_icon") )
			{
				touchIcon_ = tran.gameObject;
			}
			else  if( tran.name.Contains("touch") )
			{
				touchObj_ = tran.gameObject;
			}
		}
		
		// Both children are used without a null check, so every marker needs a mystery and a touch
		// child.
		mysteryAnime_ = mysteryObj_.GetComponent<Animation>();
		touchAnime_ = touchObj_.GetComponent<Animation>();
		
		if( type_ == Type.Normal )
		{
		    // Returning here leaves clearAnime_ and arrowAnime_ unset; every later use of them
		    // checks for null.
		    if(clearObj_ == null)
			{
			    Debug.LogWarning("ClearObj NULL");
			    return;
			}
			clearAnime_ = clearObj_.GetComponentInChildren<Animation>();
			arrowAnime_ = arrowObj_.GetComponent<Animation>();
		}
		else
		{
			if( touchIcon_ != null )
			{
				touchIconAnime_ = touchIcon_.GetComponentInChildren<Animation>();
			}
		}
		
	}
	
	public override IEnumerator onStart()
	{
		saveData_ =  SaveDataMediator.Instance;
		
		// Every UIButton under the marker, inactive ones included, reports touches to EventPlayer.
		UIButton[] btns = GetComponentsInChildren<UIButton>(true);
		foreach( var btn in btns )
		{
			btn.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		}
		
		// The object's name is the key for its question save data.
		quesSaveData_ = saveData_.getCurrentMysteryData().getQuestionData(name);
		
		// isSave is false because these values come from the save data itself.
		setLevel( quesSaveData_.getLevel(), false );
		setAppear( quesSaveData_.isAppear(), false );
		setActiveObject( ObjType.Mystery , isAppear_ );	
		setActiveObject( ObjType.Touch , isAppear_ );
		setActiveObject( ObjType.Arrow , isAppear_ );
		
		setLock( quesSaveData_.isLock(), false );
		
		if( type_ == Type.Normal )
		{			
			setActiveObject( ObjType.Clear , !isLock_ );
		}
		else
		{
			// Same visibility steps as setup.
			setCriminalMaterial( (isLock_)? MatType.Unknown : MatType.Criminal );
			
			setActiveObject( ObjType.TouchIcon , !isLock_ );
			setActiveObject( ObjType.CriminlAnime , false );
			
		}
		
		if( type_ == Type.Normal )
		{
			// Slots are filled by name before updateText, which writes to each slot without a null
			// check.
			SpriteText[] texts = GetComponentsInChildren<SpriteText>(true);
			
			foreach( var text in texts )
			{
				if( text.name.Contains("mystery_text") )
				{
					spriteTexts_[(int)TextType.Text] = text;
				}
				else if( text.name.Contains("clear_text"))
				{
					spriteTexts_[(int)TextType.ClearText] = text;
				}
			}
			
			updateText();
		}
		letgo();
		yield break;
	}
	
	void LateUpdate()
	{		
		if( !isFinishSetup() )
		{
			return;
		}
		
		// Restarts the touch-icon loop whenever it stops, but only while the icon object is
		// active.
		if( touchIcon_ != null 
		 && touchIcon_.gameObject.active
		 && touchIconAnime_ != null
		 && !touchIconAnime_.IsPlaying(animDic_[AnimeType.TouchIcon])
		  )
		{
			playAnimation( AnimeType.TouchIcon );
		}
		
		if( isAppear_ )
		{
			if( type_ == Type.Criminal )
			{
				// For Touch and CTouch, isPlayingAnimation asks whether any clip plays on the
				// touch Animation, so the idle cursor restarts only once that component plays
				// nothing.
				if( !isPlayingAnimation(AnimeType.TouchIn) 
				 && !isPlayingAnimation(AnimeType.TouchOut ) 				 
				 && !isPlayingAnimation(AnimeType.CTouch )
				  )
				{
					playAnimation( AnimeType.CTouch );
				}
			}
			else
			{
				if( !isPlayingAnimation(AnimeType.TouchIn) 
				 && !isPlayingAnimation(AnimeType.TouchOut ) 
				 && !isPlayingAnimation(AnimeType.Touch )
				  )
				{
					playAnimation( AnimeType.Touch );
				}
			}
		}
	}

	/// <summary>
	/// Re-applies child visibility from the cached flags each time the object is enabled after
	/// setup.
	/// </summary>
	public void OnEnable()
	{				
		if( !isFinishSetup() )
		{
			return;
		}
		
		setActiveObject( ObjType.Mystery , isAppear_ );
		setActiveObject( ObjType.Touch , isAppear_ );
		setActiveObject( ObjType.Arrow , isAppear_ );		
		// Clear is set for both types here; clearObj_ is only found on normal markers, so for the
		// criminal marker this does nothing.
		setActiveObject( ObjType.Clear , !isLock_ );
		// An unlocked criminal marker switches to the criminal material and restarts its
		// touch-icon loop.
		if( touchIcon_ != null && !isLock_ && type_ == Type.Criminal )
		{
			setActiveObject( ObjType.TouchIcon , true );
			setActiveObject( ObjType.CriminlAnime , false );
			setCriminalMaterial( MatType.Criminal );
			playAnimation( AnimeType.TouchIcon );
		}
		
		if( isAppear_ )
		{
		    if( type_ == Type.Criminal )
			{
				playAnimation( AnimeType.CTouch );
			}
			else
			{
				playAnimation( AnimeType.Touch );
			}
		}		
	}
	
	public void updateText()
	{
		if( type_ == Type.Normal )
		{
			TextAsset outTextAsset = null;
			Material outMaterial = null;
			
			// The level adds hundreds and the clear text adds 10: with a base ID of 2000 at level
			// 1, the question text uses 2100 and the clear text 2110.
			int msgID = MsgIDConv.getQuestionMsgID(name);
			string msg = string.Empty;
			msgID += getLevel()*100;
			
			for( int i=0; i<spriteTexts_.Length; ++i )
			{
				if( i == (int)TextType.Text )
				{
					msg = MessageResource.Instance.getMessage( msgID, ref outTextAsset, ref outMaterial );
				}
				else // clear_text
				{
	                msg = MessageResource.Instance.getMessage( msgID + 10, ref outTextAsset, ref outMaterial );
	                // The clear text gets its own copy of the material, so changes to it leave the
	                // shared font material alone.
	                outMaterial = Instantiate(outMaterial) as Material;
				}

                spriteTexts_[i].SetFont(outTextAsset, outMaterial);
                spriteTexts_[i].Text = msg;
			}			
		}
	}

	/// <summary>
	/// A missing target is skipped, so toggling a child this marker type lacks does nothing.
	/// </summary>
	public void setActiveObject(ObjType type , bool en)
	{
		if( type == ObjType.Clear )
		{
			if( clearObj_ )
			{
			   clearObj_.SetActiveRecursively(en);
			}
		}
		else if( type == ObjType.Arrow )
		{
		   if( arrowObj_ )
		   {
		      arrowObj_.SetActiveRecursively(en);
		   }
		}
		else if( type == ObjType.Mystery )
		{
		   if( mysteryObj_ )
		   {
		      mysteryObj_.SetActiveRecursively(en);
		   }
		}
		else if( type == ObjType.TouchIcon )
		{
		   if( touchIcon_ )
		   {
		      touchIcon_.SetActiveRecursively(en);
		   }		   
		}
		else if( type == ObjType.Touch )
		{			
		   if( touchObj_ )
		   {
		      touchObj_.SetActiveRecursively(en);
		   }
		}
		else if( type == ObjType.MysteryText )
		{
		   if( spriteTexts_[(int)(TextType.Text)] )
		   {
		      spriteTexts_[(int)(TextType.Text)].gameObject.SetActiveRecursively(en);
		   }
		}
		else if( type == ObjType.ClearText )
		{			
		   if( spriteTexts_[(int)(TextType.ClearText)] )
		   {
		      spriteTexts_[(int)(TextType.ClearText)].gameObject.SetActiveRecursively(en);
		   }
		}
		else if( type == ObjType.CriminlAnime )
		{
			if( criminalAnime_ )
			{
				criminalAnime_.gameObject.SetActiveRecursively(en);
			}
		}
	}

	public void playAnimation(AnimeType type)
	{
		   // Indexing throws KeyNotFoundException for a type absent from animDic_.
		   string animeName = animDic_[type];

		switch(type)
		{	
			case AnimeType.MysteryIn:
			{
				if( mysteryAnime_ )
				{
					// Mystery clips are named by prefix plus suffix, e.g. "lower" + "_tag_out".
					mysteryAnime_.Play(mysteryAnimeName_ + animeName);
				}
				break;
			}
			case AnimeType.MysteryOut:
			{
				if( mysteryAnime_ )
				{
					mysteryAnime_.Play(mysteryAnimeName_ + animeName);
				}
				break;
			}
			
			case AnimeType.ArrowIn:
			{
				if( arrowAnime_ )
				{
				   arrowAnime_.Play(animeName);
				}
				break;
			}
			case AnimeType.ArrowOut:
			{
				if( arrowAnime_ )
				{
				   arrowAnime_.Play(animeName);
				}
				break;
			}
					
			case AnimeType.TouchIn:
			{				
				if( touchAnime_ )
				{
				   touchAnime_.Play(animeName);
				}
				break;
			}
			case AnimeType.TouchOut:
			{
				if( touchAnime_ )
				{
				   touchAnime_.Play(animeName);
				}
				break;
			}
						
			case AnimeType.Clear:
			{
				if( clearAnime_ )
				{
				   clearAnime_.Play(animeName);
				}
				break;
			}
			
			case AnimeType.Touch:
			case AnimeType.CTouch:
			{
				if( touchAnime_ )
				{
				   touchAnime_.Play(animeName);
				}
				break;
			}
			
			case AnimeType.TouchIcon:
			{
				if( touchIconAnime_ )
				{
					touchIconAnime_.Play(animeName);
				}
				break;
			}
			
			case AnimeType.Criminal:
			{
				if( criminalAnime_ )
				{
					criminalAnime_.Play(animeName);
					
					Debug.LogWarning("PlayAnime : " + animeName);
				}
				break;
			}
		}
	}
	
	public bool isPlayingAnimation(AnimeType type)
	{
		   string animeName = animDic_[type];

		switch(type)
		{	
			case AnimeType.MysteryIn:
			{
		        if( mysteryAnime_ && mysteryAnime_.IsPlaying(mysteryAnimeName_ + animeName) )
				{
					return true;
				}				
				break;
			}
			case AnimeType.MysteryOut:
			{
		        if( mysteryAnime_ && mysteryAnime_.IsPlaying(mysteryAnimeName_ + animeName) )
				{
					return true;
				}				
				break;
			}
			
			case AnimeType.ArrowIn:
			{
				if( arrowAnime_ && arrowAnime_.IsPlaying(animeName) )
				{
					return true;
				}
				break;
			}
			case AnimeType.ArrowOut:
			{
				if( arrowAnime_ && arrowAnime_.IsPlaying(animeName) )
				{
					return true;
				}
				break;
			}
					
			case AnimeType.TouchIn:
			{				
				if( touchAnime_ && touchAnime_.IsPlaying(animeName) )
				{
					return true;
				}
				break;
			}
			case AnimeType.TouchOut:
			{
				if( touchAnime_ && touchAnime_.IsPlaying(animeName) )
				{
					return true;
				}
				break;
			}
						
			case AnimeType.Clear:
			{
				 // Clear, Touch, CTouch, TouchIcon and Criminal report whether their Animation
				 // plays any clip, not the named one; the in and out types check the exact clip.
				 if( clearAnime_ && clearAnime_.isPlaying )
				{
					return true;
				}
				break;
			}
			
			case AnimeType.Touch:
			case AnimeType.CTouch:
			{
				if( touchAnime_ && touchAnime_.isPlaying )
				{				  
					return true;
				}
				break;
			}
			
			case AnimeType.TouchIcon:
			{
				if( touchIconAnime_ && touchIconAnime_.isPlaying )					
				{
					return true;
				}
				break;
			}
			
			case AnimeType.Criminal:
			{
				if( criminalAnime_ && criminalAnime_.isPlaying )					
				{
					return true;
				}
				break;
			}
		}	
		return false;
	}
	
	public void setCriminalMaterial(MatType type)
	{
		if( type == MatType.Max )
		{
			Debug.LogWarning("Material Type Invalid : " + type);
			return;
		}
		
		// Copies the chosen slot's shared material onto the mystery object's own renderer; a
		// normal marker only logs a warning.
		if( type_ == Type.Criminal && mysteryObj_ && mysteryObj_.renderer )
		{
			mysteryObj_.renderer.sharedMaterial = mysteryRenders_[(int)(type)].sharedMaterial;            
		}
		else
		{
			Debug.LogWarning("Type is Not Criminal");
		}		
	}
	
	/// <summary>
	/// With isSave true the value is also written to the question save data, which onStart must
	/// have loaded first; with false only the cached flag changes.
	/// </summary>
	public void setLock(bool en, bool isSave)
    {
        isLock_   = en;
		if( isSave )
		{
        	quesSaveData_.setLock( en );
		}
    }

    public bool isLock()
    {
        return isLock_;
    }

	public void setAppear(bool en, bool isSave)
    {
        isAppear_ = en;
		if( isSave )
		{
        	quesSaveData_.setAppear( en );
		}
    }

    public bool isAppear()
    {
        return isAppear_;
    }

	public void setLevel(int val, bool isSave)
    {
        level_   = val;
		if( isSave )
		{
        	quesSaveData_.setLevel( val );
		}
    }

    public int getLevel()
    {
        return level_;
    }
	
	public Type getQuestionType()
	{
		return type_;
	}		
}
