/*
 * Plays named effects through the AudioSource components on its own GameObject, gathered in Awake.
 * The name picks a clip from soundArray; a non-solo call first restarts a source already playing
 * that clip, then any idle source is used, and when all are busy a source other than the last used
 * is taken over. Volume comes from AudioManager, scaled by a per-name factor from DebugAudioVolum
 * when it exists and again for friend sounds. SetMute and StopSound act on the same sources.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController m_pIns = null;

	public AudioClip[] soundArray;

    /// <summary>
    /// Each public play method sets this just before PlaySound, and VolumeUpdate reads it, so it
    /// only describes the current call.
    /// </summary>
    bool isSoundByFriend;//是否是语音重复发送的情况

    AudioSource[] soundSources;
	bool isMute;
    /// <summary>
    /// Index of the source started last, or -1 before any sound plays.
    /// </summary>
    private int lastSoundUsePlayerIndex = -1;

	void Awake(){

		m_pIns = this;
		isMute = false;
		// Only sources present at Awake are used, in the order GetComponents returns them.
		soundSources = gameObject.GetComponents<AudioSource>();

	}
	void Start () {

	}

	/// <summary>
	/// Mutes every source of this object (the ones playing and the ones to come).
	/// </summary>
	public void SetMute(bool _isMute){
		isMute = _isMute;
		for(int i=0 ; i<soundSources.Length ; i++)
			soundSources[i].mute = isMute;
	}

	public void PlaySoundByName(string _soundName){

        isSoundByFriend = false;

		PlaySound(_soundName, false);
	}

    /// <summary>
    /// 播放声音，并指定该声音是否是重复的声音
    /// </summary>
    /// <param name="_soundName"></param>
    /// <param name="_isFriend"></param>
    public void PlaySoundByName(string _soundName, bool _isFriend)
    {
        isSoundByFriend = _isFriend;
        PlaySound(_soundName, false);
    }

    public void PlaySoundByNameSolo (string _soundName){

        isSoundByFriend = false;

        PlaySound(_soundName, true);
	}

    public void PlaySoundByNameSolo(string _soundName, bool _isFriend)
    {
        isSoundByFriend = _isFriend;
        PlaySound(_soundName, true);
    }

    void PlaySound(string _soundName , bool _isSolo)
	{

		if(soundArray == null)
			return;

		AudioClip clip = null;
		// The first clip with a matching name wins, so among duplicate names the earlier one
		// plays.
		for(int i=0 ; i<soundArray.Length ; i++)
			if(soundArray[i] != null && soundArray[i].name == _soundName)
			{
				clip = soundArray[i];
				break;	
			}

		if(null == clip)
			return;
	
		// Non-solo calls restart a source already playing the same clip instead of stacking a
		// copy; solo calls skip this step and go straight to an idle source.
		if(!_isSolo)
		for(int i=0 ; i<soundSources.Length ; i++){

			if(soundSources[i].isPlaying && soundSources[i].clip.name == _soundName){

				//如果AudioManager存在，修改声音的Volume
				if(AudioManager.m_pIns != null){
					soundSources[i].volume = AudioManager.m_pIns.soundVolume;
                    VolumeUpdate(_soundName, soundSources[i]);
                }

				//修改声音的Clip
				soundSources[i].clip = clip;
			

				soundSources[i].Play ();
                lastSoundUsePlayerIndex = i;
				return;
			}
		}

		for(int i=0 ; i<soundSources.Length ; i++){
			if(!soundSources[i].isPlaying){

				//若AudioManager存在，修改音量
				if(AudioManager.m_pIns != null){
					soundSources[i].volume = AudioManager.m_pIns.soundVolume;
                    VolumeUpdate(_soundName, soundSources[i]);
                }

				soundSources[i].clip = clip;
		
				//播放声音
				soundSources[i].Play ();
                lastSoundUsePlayerIndex = i;
				return;
			}
			else if(i == soundSources.Length-1){
                for (int j = 0; j < soundSources.Length; j++)
                {
                   
                    if (j != lastSoundUsePlayerIndex)
                    {
                        //若AudioManager存在，修改音量
                        if (AudioManager.m_pIns != null)
                        {
                            soundSources[j].volume = AudioManager.m_pIns.soundVolume;
                            VolumeUpdate(_soundName, soundSources[j]);
                        }

                        //将该声音播放停止并赋值音频文件
                        soundSources[j].clip = clip;
               

                        soundSources[j].Play();
                        lastSoundUsePlayerIndex = j;
                        return;
                    }
                }
			}
		}
	}

    void VolumeUpdate(string _name , AudioSource _source)
    {
        // Without the debug volume table the volume is left as it was, so the source keeps
        // the volume set before this call.
        if (DebugAudioVolum.singleton == null)
        {
            return;
        }
        if (!isSoundByFriend)
        {
            // The volume is soundVolume times the per-name factor, so 0.8 and 0.5 give 0.4; a
            // friend sound multiplies by the friend coefficient too, so 0.5 more gives 0.2.
            _source.volume = AudioManager.m_pIns.soundVolume * DebugAudioVolum.singleton.AudioVolumUpdate(_name);
        }
        else
        {
            _source.volume = AudioManager.m_pIns.soundVolume * DebugAudioVolum.singleton.AudioVolumUpdate(_name) * DebugAudioVolum.singleton.GetFriendVolumCoefficient();
        }
    }

    /// <summary>
    /// 取到soundArray中的第二个clip，不存在时取第一个
    /// </summary>
    /// <returns></returns>
    public AudioClip GetOneClip()
    {
        try
        {
            return soundArray[1];
        }
        catch
        {
            return soundArray[0];
        }
    }

    public void StopSound(string _audioName)
    {
        for (int i = 0; i < soundSources.Length; i++)
        {
            // Matching is by prefix, so "Fire" also stops "FireBall"; only the first matching
            // source stops.
            if (soundSources[i].clip != null && soundSources[i].clip.name.StartsWith(_audioName))
            {
                soundSources[i].Stop();
                break;
            }
        }
    }
}
