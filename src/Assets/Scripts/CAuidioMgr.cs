/*
 * Tracks playing state without producing sound: one looping music name, plus one-shot sounds with
 * an end time. checkEOMIsPlaying is true for the current music, or for a sound until its end time.
 * Example: a sound played at 10.0 s counts as playing until 11.0 s. Volumes are only stored.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音管理器
/// </summary>
public class CAuidioMgr
{
    /// <summary>
    /// 音频的长度(占位音频,没有内容)
    /// </summary>
    private const float ClipLength = 1.0f;

    //循环播放的背景音乐
    private string m_music = string.Empty;
    //音效,记录每个音效播放结束的时间
    private Dictionary<string, float> m_sounds = new Dictionary<string, float>();

    private float m_musicVolume = 1;
    private float m_soundVolume = 1;

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="name">声音名字</param>
    /// <param name="isPlay">true播放,false停止</param>
    /// <param name="isLoop">true是循环的背景音乐</param>
    public void PlayAudio(string name, bool isPlay = true, bool isLoop = false)
    {
        if (isLoop)
        {
            if (isPlay)
                m_music = name;
            else if (m_music == name)
                m_music = string.Empty;
        }
        else
        {
            if (isPlay)
                m_sounds[name] = Time.realtimeSinceStartup + ClipLength;
            else
                m_sounds.Remove(name);
        }
    }

    /// <summary>
    /// 检查声音是否正在播放
    /// </summary>
    public bool checkEOMIsPlaying(string name)
    {
        if (m_music == name)
            return true;
        float end;
        return m_sounds.TryGetValue(name, out end) && Time.realtimeSinceStartup < end;
    }

    /// <summary>
    /// 设置背景音乐音量
    /// </summary>
    public void SetMusic(float volume)
    {
        m_musicVolume = volume;
    }

    /// <summary>
    /// 设置音效音量
    /// </summary>
    public void SetSoundEffect(float volume)
    {
        m_soundVolume = volume;
    }
}
