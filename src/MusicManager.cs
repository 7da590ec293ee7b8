/*
 * Plays background music and extra looping sounds through AudioSources on this object, gated by a
 * MusicOff flag that starts true. Nothing plays until OpenMusicSetting clears the flag;
 * DestroyOtherPlayersCache stops every source and sets the flag again. Each looping sound gets its
 * own AudioSource, tracked in OtherPlayerList so volume changes reach it.
 */
using UnityEngine;
using System.Collections.Generic;


public class MusicManager : CInstance<MusicManager>
{

    private AudioSource BgMusicPlayer;
    private List<AudioSource> OtherPlayerList;

    /// <summary>
    /// True blocks every Play call here; only OpenMusicSetting sets it false.
    /// </summary>
    private bool MusicOff;
    public MusicManager()
    {
        OtherPlayerList = new List<AudioSource>();
        BgMusicPlayer = gameObject.AddComponent<AudioSource>();
        MusicOff = true;//账户默认关闭音乐播放
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="audio"></param>
    public void PlayMusic(AudioClip audio)
    {
        OpenMusic();
        if (audio)
        {
            // The clip is assigned even while music is off, so a later OpenMusic starts it.
            BgMusicPlayer.loop = true;
            BgMusicPlayer.clip = audio;
            if (!MusicOff)
            {
                BgMusicPlayer.Play();
            }
        }
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="isLoop"></param>
    public void PlaySound(AudioClip audio, bool isLoop)
    {
        OpenMusic();
        if (audio && !MusicOff)
        {
            if (isLoop)
            {
                // Each looping sound adds a new AudioSource. DestroyOtherPlayersCache stops it and
                // drops it from the list but leaves the component on the object.
                AudioSource soundPlayer = gameObject.AddComponent<AudioSource>();
                AddOtherPlayer(soundPlayer);
                soundPlayer.loop = true;
                soundPlayer.clip = audio;
                soundPlayer.Play();
            }
            else
            {
                // One-shot sounds go through the music player and share its volume.
                BgMusicPlayer.PlayOneShot(audio);
            }
        }
    }

    /// <summary>
    /// 停止背景音乐播放
    /// </summary>
    public void StopMusic()
    {
        if (BgMusicPlayer.isPlaying)
        {
            BgMusicPlayer.Stop();
        }
    }

    /// <summary>
    /// 开启音乐
    /// </summary>
    public void OpenMusic()
    {
        if (MusicOff)
        {
            return;
        }
        if (!BgMusicPlayer.isPlaying)
        {
            BgMusicPlayer.Play();
        }
    }

    /// <summary>
    /// 改变音量
    /// </summary>
    /// <param name="volume"></param>
    /// <returns></returns>
    public float ChangeVolume(float volume = -1)
    {
        // A negative value, the default, only reads the music volume. Zero or more sets it on
        // every looping sound and on the music and returns the value given, so ChangeVolume(0.5f)
        // returns 0.5.
        if (volume >= 0)//大于0的时候改变
        {
            for (int i = 0; i < OtherPlayerList.Count; i++)
            {
                OtherPlayerList[i].volume = volume;
            }
            return BgMusicPlayer.volume = volume;
        }
        else {

            return BgMusicPlayer.volume;
        }
    }

    /// <summary>
    /// 改变播放状态
    /// </summary>
    /// <param name="ispause"></param>
    public void ChangeMusicState(bool ispause)
    {
        if (ispause)
        {
            BgMusicPlayer.Pause();
        }
        else
        {
            BgMusicPlayer.UnPause();
        }
    }

    /// <summary>
    /// 添加player到集合中
    /// </summary>
    /// <param name="player"></param>
    public void AddOtherPlayer(AudioSource Audioplayer)
    {
        OtherPlayerList.Add(Audioplayer);
        // New players take the music's current volume.
        Audioplayer.volume = BgMusicPlayer.volume;
    }

    /// <summary>
    /// 销毁音乐缓存
    /// </summary>
    public void DestroyOtherPlayersCache()
    {
        if (!BgMusicPlayer) { return; }
        for (int i = 0; i < OtherPlayerList.Count; i++)
        {
            OtherPlayerList[i].Stop();
        }
        OtherPlayerList.Clear();
        BgMusicPlayer.Stop();
        MusicOff = true;

    }

    public void OpenMusicSetting()
    {
        MusicOff = false;
    }
}
