/*
 * A singleton MonoBehaviour that survives scene loads and plays sound through two AudioSources:
 * one for looping background music and one for effects. Background music is gated by
 * Global.BGMSwitch and effects by Global.AudioSwitch. Effects can be played from a clip directly,
 * or from an id: DataCache resolves the id to a sound record, and AudioResMgr's clip cache turns
 * the record's name into a clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    public AudioSource mBGMPlayer;
    public AudioSource mEffectPlayer;
    public AudioClip mCurBGMClip;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {

        // When a second AudioManager wakes, its GameObject is destroyed and the first instance
        // stays the one reached through Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void PlayBgMusic(AudioClip clip)
    {
        // The clip is stored before the switch check, so RestartBGM can play the last requested
        // music after BGMSwitch is turned back on, even if it was never heard.
        mCurBGMClip = clip;
        if (!Global.BGMSwitch)
        {
            return;
        }

        if (clip != null)
        {
            mBGMPlayer.clip = clip;
            mBGMPlayer.Play();
            mBGMPlayer.loop = true;
            mBGMPlayer.volume = 1f;
        }
    }

    public void PauseBGM()
    {
        mBGMPlayer.Pause();
    }

    public void ResumeBGM()
    {
        mBGMPlayer.Play();
    }

    public void StopBGM()
    {
        mBGMPlayer.Stop();
    }

    public void RestartBGM()
    {
        // Starts mCurBGMClip from the beginning. It does nothing when BGMSwitch is off or when no
        // clip has been requested yet, because the clip is then null.
        PlayBgMusic(mCurBGMClip);
    }

    /// <summary>
    /// Both sources stop, but mCurBGMClip is kept, so RestartBGM still knows what to replay.
    /// </summary>
    public void StopMusic()
    {
        mBGMPlayer.Stop();
        mEffectPlayer.Stop();
    }



    #region EffectAudio
    /// <summary>
    /// Every effect shares mEffectPlayer, so assigning a new clip and calling Play cuts off any
    /// effect that is still sounding.
    /// </summary>
    public void PlayEffectAudio(AudioClip clip)
    {
        if (!Global.AudioSwitch)
        {
            return;
        }

        if (clip != null)
        {
            mEffectPlayer.clip = clip;
            mEffectPlayer.Play();
            mEffectPlayer.loop = false;
            mEffectPlayer.volume = 1f;
        }
    }


    public void PlayEffectAudio(string audioId)
    {
        if (!Global.AudioSwitch)
        {
            return;
        }

        // A missing record or a clip that fails to load returns silently. The playback volume
        // comes from the record instead of being fixed at 1.
        DataSound data = DataCache.GetSoundById(audioId);
        if (null == data)
        {
            return;
        }

        AudioClip clip = AudioResMgr.Instance.GetAudio(data.name);

        if (clip != null)
        {
            mEffectPlayer.clip = clip;
            mEffectPlayer.Play();
            mEffectPlayer.loop = false;
            mEffectPlayer.volume = data.volume;
        }
    }
    #endregion

}
