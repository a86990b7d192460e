using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent player of the music and sound effects, with a volume and a volume ceiling (the player's
/// option) for each sound kind.
/// </summary>
public class CommonSndPlayer : MonoBehaviour
{
	public AudioClip[]	BGMClips;
	public AudioClip[]	SEClips;
	public float		DefaultFadeTime = 1.0f;
	
	AudioSource		bgmSource_;
	AudioSource[]	seSources_;
	float[]			volume_		= new float[(int)eAudio.All];
	float[]			volumeMax_	= new float[(int)eAudio.All];
	
	// Singleton instance for this class
	private static CommonSndPlayer instance_ = null;
	// Accessor for the _instance member.
	public static CommonSndPlayer Instance
	{
		get { return instance_; }
	}
	
	// Use this for initialization
	void Awake()
	{
		if (instance_ == null) {
			instance_ = this;
			// Persist instance between scenes.
			DontDestroyOnLoad(this);
			
			bgmSource_ = gameObject.AddComponent<AudioSource>();
			bgmSource_.loop = true;
			seSources_ = new AudioSource[] { gameObject.AddComponent<AudioSource>() };
		} else {
			Destroy(this.gameObject);
		}
	}
	
	// The saved option volumes apply once the save data is set up.
	IEnumerator Start()
	{
		while(SaveDataMediator.Instance == null || !SaveDataMediator.Instance.isEndSetup()){
			yield return null;
		}
		SaveSystemData.OptionData option = SaveDataMediator.Instance.getSystemData().Option;
		setVolumeMax(eAudio.BGM, option.BGMVolume);
		setVolume(eAudio.BGM, option.BGMVolume);
		setVolumeMax(eAudio.SE, option.SEVolume);
		setVolume(eAudio.SE, option.SEVolume);
	}
	
	public void setVolume(eAudio type, float volume)
	{
		volume_[(int)type] = volume;
		if(type == eAudio.BGM){
			bgmSource_.volume = volume;
		} else {
			foreach(AudioSource source in seSources_){
				source.volume = volume;
			}
		}
	}
	
	public void setVolumeMax(eAudio type, float volume)
	{
		volumeMax_[(int)type] = volume;
	}
	
	public bool isPlaying(eAudio type)
	{
		if(type == eAudio.BGM){
			return bgmSource_.isPlaying;
		}
		return System.Array.Exists(seSources_, source => source.isPlaying);
	}
	
	/// <summary>
	/// Plays the track from its start at the volume ceiling.
	/// </summary>
	public void playBGMDefault(eBGM bgm)
	{
		bgmSource_.clip = BGMClips[(int)bgm];
		setVolume(eAudio.BGM, volumeMax_[(int)eAudio.BGM]);
		bgmSource_.Play();
	}
	
	public void playSEDefault(eSE se, eSEAudio audio)
	{
		AudioSource source = seSources_[(int)audio];
		source.clip = SEClips[(int)se];
		source.volume = volume_[(int)eAudio.SE];
		source.Play();
	}
	
	/// <summary>
	/// Length of the playing track, 0 while none plays.
	/// </summary>
	public float getPlayingBGMTime()
	{
		if(!bgmSource_.isPlaying || bgmSource_.clip == null){
			return 0;
		}
		return bgmSource_.clip.length;
	}
	
	public IEnumerator stopDefault(eAudio type)
	{
		return stop(type, true, 1.0f, 0.0f, DefaultFadeTime, false);
	}
	
	/// <summary>
	/// With isFade the volume moves from startRate to endRate of the ceiling over time seconds before
	/// the sound stops and the volume returns to the ceiling. Every caller passes isPause false.
	/// </summary>
	public IEnumerator stop(eAudio type, bool isFade, float startRate, float endRate, float time, bool isPause)
	{
		if(isFade){
			float max = volumeMax_[(int)type];
			yield return StartCoroutine(Fade.moveValue(startRate * max, endRate * max, time, volume => setVolume(type, volume)));
		}
		if(type == eAudio.BGM){
			bgmSource_.Stop();
		} else {
			foreach(AudioSource source in seSources_){
				source.Stop();
			}
		}
		setVolume(type, volumeMax_[(int)type]);
	}
}
