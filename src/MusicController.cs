/*
 * Picks a background-music AudioSource by array index, by name or from this object's own
 * component, and passes it to the AudioManager singleton to play. The last instance to wake
 * becomes the static one, and Start plays track 0 looping.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioSource[] audioSource;						//AudioSource对象
	public bool isNeedLoop = true;							//是否循环播放背景音乐 

	public static MusicController m_pIns=null;

	void Awake()
	{
		m_pIns=this;
	}

	void Start()
	{
		//初始状态下 播放第0音轨的背景音乐 
		PlayMusicByIndex(0, true);
	}

	public void PlayOriginalMusic()
	{
		AudioSource mAudioSource=(AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		if (mAudioSource!=null && AudioManager.m_pIns!=null)
		{
			AudioManager.m_pIns.SetSourceAndPlay(mAudioSource, isNeedLoop);
		}
	}

	public void PlayMusicByIndex(int _musicIndex, bool _isLoop)
	{		
		if (audioSource.Length > 0 && audioSource[_musicIndex]!=null && AudioManager.m_pIns!=null)
		{
			AudioManager.m_pIns.SetSourceAndPlay(audioSource[_musicIndex], _isLoop);
		}
	}

	public void PlayMusicByIndex(string _name, bool _isLoop)
	{		
		for(int i=0;i<audioSource.Length;i++)
		{
			if (audioSource[i]!=null && audioSource[i].name==_name && AudioManager.m_pIns!=null)
			{
				AudioManager.m_pIns.SetSourceAndPlay(audioSource[i], _isLoop);
				// Stops at the first match, so with duplicate names only the earliest track plays.
				break;
			}
		}
	}
}
