/*
 * A lazily created singleton that caches AudioClips loaded through Resources.Load. Entries are
 * keyed by the full path Global.AudioPath + name. PreLoad warms the cache ahead of use, and
 * GetAudio serves a cached clip or loads one on a miss. A load that yields no clip is never
 * cached, so every later request for that name tries Resources.Load again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AudioResMgr
{
    private static AudioResMgr instance;
    private Dictionary<String, AudioClip> mAudioClipMap = new Dictionary<String, AudioClip>();

    public static AudioResMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AudioResMgr();
            }
            return instance;
        }
    }

    public void PreLoad(string name)
    {
        string path = Global.AudioPath + name;
        // The key is the prefixed path, not the bare name, so a change to Global.AudioPath makes
        // earlier entries unreachable under the same name.
        if (!mAudioClipMap.ContainsKey(path))
        {
            AudioClip clip = LoadAudio(path);
            if (clip != null)
            {
                mAudioClipMap.Add(path, clip);
            }
        }
    }

    private AudioClip LoadAudio(string path)
    {
        return Resources.Load(path) as AudioClip;
    }

    public AudioClip GetAudio(String name)
    {
        String path = Global.AudioPath + name;
        if (mAudioClipMap.ContainsKey(path))
        {
            return mAudioClipMap[path];
        }
        else
        {
            AudioClip clip = LoadAudio(path);
            if (clip != null)
            {
                mAudioClipMap.Add(path, clip);
            }
            // Returns null when nothing loaded at that path.
            return clip;
        }
    }
}
