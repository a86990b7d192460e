using System;

/// <summary>
/// A sound effect an event plays, if isPlaySE is set.
/// </summary>
[Serializable]
public class SESetting
{
	public bool	isPlaySE;
	public eSE	SE;
	
	public SESetting()
	{
	}
	
	public SESetting(bool isPlay, eSE se)
	{
		isPlaySE = isPlay;
		SE = se;
	}
	
	public void play()
	{
		if(isPlaySE){
			CommonSndPlayer.Instance.playSEDefault(SE, eSEAudio.OneShot1);
		}
	}
}
