/*
 * Awake adds the background and one-shot sources to the singleton's GameObject, so no play or stop
 * call may come before it. Each looped clip name later gets its own source there the first time it
 * is played. Background and one-shot clips are reloaded from Resources on each call, while a
 * looped clip is loaded only when its source is made.
 */
using System.Collections.Generic;
using UnityEngine;

// Plays voices by clip name (Resources/Sounds/<name>): one background track, one-shots and named loops.
public class SoundManager : LMMonoSingleton<SoundManager>
{
    readonly Dictionary<string, AudioSource> mLoopSources = new Dictionary<string, AudioSource>();
    AudioSource mBGSource;
    AudioSource mShotSource;

    void Awake()
    {
        mBGSource = gameObject.AddComponent<AudioSource>();
        mShotSource = gameObject.AddComponent<AudioSource>();
    }

    AudioClip GetClip(string name)
    {
        // A name with no clip under that folder gives null.
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    public void PlayBG(string name, bool loop)
    {
        mBGSource.clip = GetClip(name);
        mBGSource.loop = loop;
        mBGSource.Play();
    }

    public void StopBG()
    {
        mBGSource.Stop();
    }

    public void OpenBG()
    {
        mBGSource.Play();
    }

    // True while a background track is set but not playing.
    public bool CheckBG()
    {
        return mBGSource.clip != null && !mBGSource.isPlaying;
    }

    public void PlayShot(string name)
    {
        mShotSource.PlayOneShot(GetClip(name));
    }

    public void StopAllSound()
    {
        mBGSource.Stop();
        mShotSource.Stop();
        foreach (AudioSource source in mLoopSources.Values)
        {
            source.Stop();
        }
    }

    // Every button of the table games plays the click voice.
    public void PlayButtonSound(RENNOLIA.PokerBase.UEnumDefine.SoundType type)
    {
        PlayShot(LMMonoSingleton<LocManager>.GetInstance().GetVoiceByKey(VoiceKey.SevenPoker_CLICK));
    }

    public void PlayLoopSound(string name)
    {
        AudioSource source;
        // A name's source is made once and kept, so playing it again restarts that loop rather
        // than adding a copy, and a stopped loop can be replayed.
        if (!mLoopSources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = GetClip(name);
            source.loop = true;
            mLoopSources[name] = source;
        }
        source.Play();
    }

    public void StopLoopSound(string name)
    {
        AudioSource source;
        // Unknown names are ignored.
        if (mLoopSources.TryGetValue(name, out source))
        {
            source.Stop();
        }
    }
}
