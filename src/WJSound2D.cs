using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The studio framework's 2D sound player, on the application object: one background music source
/// and one source for each playing effect. Clips given by name are loaded from "Audio/". Mute
/// turns every source down to silence and is kept in PlayerPrefs, so it holds across restarts.
/// </summary>
public class WJSound2D : MonoSingleton<WJSound2D>
{
    /// <summary>
    /// An effect that was started and has not ended or been stopped.
    /// </summary>
    public class PlayingEffectInfo
    {
        public int Id;
        public AudioSource Source;
        public bool IsPaused;
        public float Volume;
    }

    private const string MUTE_KEY = "WJSound2D_Mute";
    private const string AUDIO_PATH = "Audio/";

    private AudioSource mMusic;
    private float mMusicVolume;
    private readonly Dictionary<int, PlayingEffectInfo> mEffects = new Dictionary<int, PlayingEffectInfo>();
    private readonly List<AudioSource> mFreeSources = new List<AudioSource>();
    private int mLastId;

    public static bool Mute
    {
        get { return PlayerPrefs.GetInt(MUTE_KEY, 0) != 0; }
        set
        {
            PlayerPrefs.SetInt(MUTE_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
            Instance.ApplyMute();
        }
    }

    /// <summary>
    /// Plays the named clip as the looping background music, in place of the one before; the same
    /// clip already playing goes on undisturbed.
    /// </summary>
    public static void PlayBackgroundMusic(string name, float volume = 1f)
    {
        WJSound2D player = Instance;
        if (player.mMusic == null)
        {
            player.mMusic = player.NewSource();
        }
        AudioSource music = player.mMusic;
        player.mMusicVolume = volume;
        music.volume = Audible(volume);
        if (music.isPlaying && music.clip != null && music.clip.name == name)
        {
            return;
        }
        music.Stop();
        music.clip = Resources.Load<AudioClip>(AUDIO_PATH + name);
        music.loop = true;
        music.Play();
    }

    /// <summary>
    /// Starts an effect after delay seconds; returns its id, or -1 when there is no clip.
    /// </summary>
    public static int PlayEffect(AudioClip clip, bool isLoop, float volume, float delay)
    {
        if (clip == null)
        {
            return -1;
        }
        WJSound2D player = Instance;
        AudioSource source;
        if (player.mFreeSources.Count > 0)
        {
            source = player.mFreeSources[player.mFreeSources.Count - 1];
            player.mFreeSources.RemoveAt(player.mFreeSources.Count - 1);
        }
        else
        {
            source = player.NewSource();
        }
        source.clip = clip;
        source.loop = isLoop;
        source.volume = Audible(volume);
        source.PlayDelayed(delay);

        PlayingEffectInfo info = new PlayingEffectInfo();
        info.Id = ++player.mLastId;
        info.Source = source;
        info.Volume = volume;
        player.mEffects.Add(info.Id, info);
        return info.Id;
    }

    /// <summary>
    /// Plays an effect once, with no id to stop it by.
    /// </summary>
    public static void PlayEffectOneShot(AudioClip clip, float volume)
    {
        PlayEffect(clip, false, volume, 0f);
    }

    public static void PlayEffectOneShot(string name, float volume)
    {
        PlayEffectOneShot(Resources.Load<AudioClip>(AUDIO_PATH + name), volume);
    }

    /// <summary>
    /// The effect with this id, or null once it has ended or was stopped.
    /// </summary>
    public static PlayingEffectInfo FindEffect(int id)
    {
        PlayingEffectInfo info;
        Instance.mEffects.TryGetValue(id, out info);
        return info;
    }

    public static bool IsPlaying(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        return info != null && !info.IsPaused;
    }

    public static void PauseEffect(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        if (info != null && !info.IsPaused)
        {
            info.Source.Pause();
            info.IsPaused = true;
        }
    }

    public static void ResumeEffect(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        if (info != null && info.IsPaused)
        {
            info.Source.Play();
            info.IsPaused = false;
        }
    }

    public static void StopEffect(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        if (info != null)
        {
            Instance.Release(info);
        }
    }

    /// <summary>
    /// Stops every effect; the background music goes on.
    /// </summary>
    public static void StopAllEffect()
    {
        WJSound2D player = Instance;
        foreach (PlayingEffectInfo info in new List<PlayingEffectInfo>(player.mEffects.Values))
        {
            player.Release(info);
        }
    }

    void Update()
    {
        // An effect that has played out frees its source.
        List<PlayingEffectInfo> ended = null;
        foreach (PlayingEffectInfo info in mEffects.Values)
        {
            if (!info.IsPaused && !info.Source.isPlaying)
            {
                if (ended == null)
                {
                    ended = new List<PlayingEffectInfo>();
                }
                ended.Add(info);
            }
        }
        if (ended != null)
        {
            foreach (PlayingEffectInfo info in ended)
            {
                Release(info);
            }
        }
    }

    private AudioSource NewSource()
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    private void Release(PlayingEffectInfo info)
    {
        info.Source.Stop();
        info.Source.clip = null;
        mEffects.Remove(info.Id);
        mFreeSources.Add(info.Source);
    }

    private static float Audible(float volume)
    {
        return Mute ? 0f : volume;
    }

    private void ApplyMute()
    {
        if (mMusic != null)
        {
            mMusic.volume = Audible(mMusicVolume);
        }
        foreach (PlayingEffectInfo info in mEffects.Values)
        {
            info.Source.volume = Audible(info.Volume);
        }
    }
}
