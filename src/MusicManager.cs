/*
 * Keeps one persistent audio player across scenes: the first instance survives scene loads, and
 * later copies destroy their own object. It expects two AudioSource components on the object, the
 * first for looping background music and the second for one-shot effects. Global.Music and
 * Global.Soundefft decide whether PlayBgm and PlaySound make any sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour
{
	
    public static MusicManager Instance;//单例
	
	private AudioSource audioMusic;//背景音乐
	private AudioSource audioSound;//音效
	
	//背景音音效列表
    public List<AudioClip> BGMusics = new List<AudioClip>();
	//音效列表
    public List<AudioClip> SoundMusic = new List<AudioClip>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs on the
            // duplicate.
            Destroy(gameObject);
        }
		
		AudioSource[] audios = gameObject.GetComponents<AudioSource>();
		// Index 0 is the music source and index 1 the effects source.
		audioMusic = audios[0];
		audioMusic.loop = true;
        audioSound = audios[1];

        PlayBgm(0);
    }
	
	//播放背景音乐
    public void PlayBgm(int iType)
	{
        AudioClip clip = BGMusics[iType];
        // The clip is assigned even when music is off, so a later OpenMusic plays the track chosen
        // here.
        audioMusic.clip = clip;

        if(!Global.Music)
        {
            return;
        }
        // Track 4 plays once through PlayOneShot instead of replacing the looping clip.
        if (iType == 4)
        {
            audioMusic.PlayOneShot(clip);
        }
        else
        {
            audioMusic.Play();
        }
	}

    public void OpenMusic()
    {
        audioMusic.Play();
    }
    public void CloseMusic()
    {
        audioMusic.Stop();
    }
	
	//播放音效
	public void PlaySound(int iType)
	{
        if(!Global.Soundefft)
        {
            return;
        }
		// Index 5 is the value the window buttons pass.
		AudioClip clip = SoundMusic[iType];	
		audioSound.PlayOneShot(clip);
	}
}
