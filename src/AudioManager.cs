/*
 * Plays sound clips loaded from Resources, each on a new child GameObject with its own
 * AudioSource, and keeps one looping background-music source. Clips are cached by the integer
 * value of their eAudioId, and each id's volume falls back to MAX_MUSIC_VOL when it has no entry.
 * The effect mute flag makes Play return null, while the music mute flag only sets the music
 * source's volume to zero. An ads-watch message pauses the music while its payload is true and
 * resumes it when false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    Dictionary<int, AudioClip> clipCache = new Dictionary<int, AudioClip>();
    /// <summary>
    /// Volume per (int)eAudioId; ids with no entry play at MAX_MUSIC_VOL, 0.8.
    /// </summary>
    Dictionary<int, float> volumesCtl = new Dictionary<int, float>();

    string AUDIO_ROOT = "audio";

    string GetAudioPath(eAudioId eAudioId)
    {
        // For example eAudioId.bgm gives the Resources path "audio/bgm".
        return string.Format("{0}/{1}", AUDIO_ROOT, eAudioId.ToString());
    }

    public const float MAX_MUSIC_VOL = 0.8f;

    protected override void onAwake()
    {
        base.onAwake();
        Message.AddListener(MsgType.ADS_WATCH_CHANGE, OnAdsWatchChange);
    }

    private void OnDestroy()
    {
        Message.RemoveListener(MsgType.ADS_WATCH_CHANGE, OnAdsWatchChange);
    }

    void OnAdsWatchChange(object obj)
    {
        var isWatching = (bool)obj;
        SetMusicPause(isWatching);
    }



    /// <summary>
    /// 获取音效是否被静音
    /// </summary>
    public static bool IsMuted
    {
        // Stored as 1 for muted and 0 otherwise; with no saved value it reads 0, so effects start
        // unmuted.
        get { return PrefsManager.GetValue<int>("sound_effect", 0) == 1; }
        set { PrefsManager.SetValue("sound_effect", value ? 1 : 0); }
    }

    /// <summary>
    /// 获取音乐是否静音
    /// </summary>
    public static bool IsMusicMuted
    {
        get
        {
            return PrefsManager.GetValue<int>("sound_music",0) == 1;
        }
        set
        {
            if (Instance.musicAS)
            {
                // Changes the live music source at once as well as the saved flag, so a playing
                // track goes silent or back to 0.8.
                Instance.musicAS.volume = value? 0 : MAX_MUSIC_VOL;
            }

            PrefsManager.SetValue("sound_music", value ? 1 : 0);
        }
    }


    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="eAudioId">声音资源Id</param>
    /// <param name="isLoop">是否循环</param>
    public AudioSource Play(eAudioId eAudioId, bool isLoop = false, bool isCheckMuted = true)
    {
        Debug.Log("play audio " + eAudioId);
        // PlayMusic passes isCheckMuted false, so the effect mute does not block the music.
        if (IsMuted && isCheckMuted)
        {
            return null;
        }

        AudioSource source = null;
        int key = (int)eAudioId;
        var clip = clipCache.TryGet(key);
        if (clip == null)
        {
            string name = GetAudioPath(eAudioId);
            clip = Resources.Load<AudioClip>(name);
            if (clip == null)
            {
                Debug.LogError("load audioclip failured:" + name);
            }
            clipCache.TryAdd(key, clip);
        }
        if (clip == null)
        {
            return null;
        }
        var go = new GameObject("AudioSource");
        var tran = go.transform;
        tran.SetParent(transform);
        source = go.GetOrAddComponent<AudioSource>();
        if (!isLoop)
        {
            // One-shot sources destroy themselves 2 seconds after the clip's length, e.g. a 1.5 s
            // clip is removed after 3.5 s; looping ones stay until Stop.
            Destroy(go, clip.length + 2);
        }
        float vol = volumesCtl.TryGet(key, MAX_MUSIC_VOL);
        source.loop = isLoop;
        source.volume = vol;
        source.clip = clip;
        if (isLoop)
        {
            source.Play();
        }
        else
        {
            source.PlayOneShot(clip);
        }
        return source;
    }

    public static AudioSource PlayOneShot(eAudioId eAudioId)
    {
        return Instance.Play(eAudioId, false, true);
    }

    public static AudioSource PlayLoop(eAudioId eAudioId)
    {
        return Instance.Play(eAudioId, true,true);
    }

    /// <summary>
    /// 停止播放声音
    /// </summary>
    /// <param name="_as">音源</param>
    public static void Stop(AudioSource _as)
    {
        if (_as)
        {
            // Pausing first silences the source during the 0.1 s before its GameObject is
            // destroyed.
            _as.Pause();
            Destroy(_as.gameObject, 0.1f);
        }
    }

    List<AudioSource> mCahces = new List<AudioSource>();

    AudioSource musicAS;
    public void PlayMusic()
    {
        Instance.musicAS = Play(eAudioId.bgm, true,false);
        // Volume is set again here because Play took it from volumesCtl, which ignores the music
        // mute flag.
        Instance.musicAS.volume = IsMusicMuted ? 0 : MAX_MUSIC_VOL;
    }

    public void SetMusicPause(bool isPause)
    {
        if (Instance.musicAS)
        {
            if (isPause)
            {
                Instance.musicAS.Pause();
            }
            else
            {
                Instance.musicAS.UnPause();
            }
        }
    }

    public void SetMusicVolume(bool value)
    {
        if (Instance.musicAS)
        {
            // Silent when music is muted or value is false; only an unmuted call with true
            // restores 0.8.
            Instance.musicAS.volume = IsMusicMuted||!value ? 0 : MAX_MUSIC_VOL;
        }
    }
}
