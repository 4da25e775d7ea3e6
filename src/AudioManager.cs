/*
 * Keeps one global manager that owns the current music AudioSource and the music and effect volume
 * levels. Switching tracks stops the old source, adopts the new one and sets its volume, scaled by
 * a factor from DebugAudioVolum for clips named Battle or Boss. Muting and pausing act on
 * whichever source is current.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public 	  AudioSource	musicSource;
	public 	  float		musicVolume = 1.0f;
	public 	  float		soundVolume = 1.0f;
	public 	  float 	musicFactor = 1;
	public 	  bool   	isEnablePlay = true;


	public  static  AudioManager  m_pIns = null;
	void Awake() 
	{
		// A later Awake overwrites this, so m_pIns always points to the newest instance.
		m_pIns = this;
		GameConstant_StandAlone.GetVolume();
	}

	public  void        UpdateMusicVolume(float _volume)
	{
		musicVolume = _volume;
		if(null == musicSource) return;
		string clipName = musicSource.clip != null ? musicSource.clip.name : "";
		if (clipName == "Battle" || clipName == "Boss")
			musicSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate(clipName);
		else
			musicSource.volume = musicVolume;
	}

	public  void        UpdateAudioVolum(float _volume)
	{
		soundVolume = _volume ;
	}

	public void TestMusicVolum(string _name)
	{
		if(_name == "Battle")
		{
			musicSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate("Battle");
		}
		else if(_name == "Boss")
		{
			musicSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate("Boss");
		}
		else
		{
			// Any name other than Boss gets the Battle factor.
			musicSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate("Battle");
		}
	}

	public  void		SetSourceAndPlay(AudioSource	_audioSource,	bool  _isLoop)
	{
		// While the current source is muted, new tracks are ignored.
		if (musicSource != null && musicSource.mute) 
			return;

		if (_audioSource != null )
		{
			if(musicSource != null)
				musicSource.Stop();
			
			musicSource		= _audioSource;
			_audioSource.loop	= _isLoop;

		    
			if (_audioSource.clip.name == "Battle"){
				_audioSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate("Battle");
			} 
		
			else if (_audioSource.clip.name == "Boss") {
				
				_audioSource.volume = musicVolume * DebugAudioVolum.singleton.MusicVolumUpdate ("Boss");
			} 
			else {
				_audioSource.volume = musicVolume;
			}
				_audioSource.Play();
		}
		else
		{
			Debug.LogError("audioSource at SetSource in AudioManager");
		}
	}
	public void		SetMute(bool _able)
	{
		if(null == musicSource) return;
		if(_able && !musicSource.mute) savedSoundVolume = soundVolume;
		else if(!_able && musicSource.mute) soundVolume = savedSoundVolume;
		musicSource.mute =  _able;
		if(_able) soundVolume = 0;
	}

	private float		savedSoundVolume = 1.0f;
	
	public	void		SetPause(bool	_able)
	{
		// isEnablePlay stores the last requested state, so repeating it does nothing. For example,
		// calling SetPause(false) twice pauses only once.
		if(isEnablePlay == _able)	return;
		if(musicSource == null) 	return;
		if(_able )
		{
			musicSource.Play();
		}
		else
		{
			musicSource.Pause();
		}
		isEnablePlay = _able ;
	}

}
