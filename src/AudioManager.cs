/*
 * Plays music and sound effects by clip index into the inspector-filled AudioCp array, reusing
 * idle AudioSource components on the manager's object and adding a new one only when every pooled
 * source is busy. Music and effects keep separate static pools, so the music switch can re-set
 * looping tracks without touching effects. The music, effects and global on/off settings live in
 * PlayerPrefs and are read back on each access, so they persist between runs. Instance is set in
 * Awake, and PlayMusic and the index overload of PlaySound always read clips through it, so they
 * need that Awake to have run first.
 */
using System.Collections.Generic;
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    /// <summary>
    /// Pool of effect sources; a source is reused once its isPlaying is false, and the list grows
    /// only when every source in it is busy.
    /// </summary>
    private static List<AudioSource> List_SoundAS = new List<AudioSource>();
    /// <summary>
    /// Pool of looping music sources, kept apart from effects so MusicSwitch can re-set their
    /// volume.
    /// </summary>
    private static List<AudioSource> List_MusicAS = new List<AudioSource>();

    /// <summary>
    /// Clips are addressed by integer id throughout; an id past the array's end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public AudioClip[] AudioCp;

    /// <summary>
    /// Defaults to on when the key has never been saved.
    /// </summary>
    public static bool MusicSwitch
    {
        get
        {
            return PlayerPrefs.GetInt("MusicSwitch", 1) == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("MusicSwitch", 1);
            else
                PlayerPrefs.SetInt("MusicSwitch", 0);

            // Applies the change at once to music already playing: the stored 1 or 0 becomes each
            // source's volume directly.
            foreach (AudioSource aS in List_MusicAS)
            {
                aS.volume = PlayerPrefs.GetInt("MusicSwitch");
            }
        }
    }
    public static bool SoundSwitch
    {
        get
        {
            return PlayerPrefs.GetInt("SoundSwitch", 1) == 1;
        }
        // Only saves the flag; effects already playing keep their volume, and the flag is read
        // again on the next PlaySound.
        set
        {
            if (value)
                PlayerPrefs.SetInt("SoundSwitch", 1);
            else
                PlayerPrefs.SetInt("SoundSwitch", 0);
        }
    }
    /// <summary>
    /// Global mute that works through AudioListener.volume, which scales every source heard by the
    /// listener.
    /// </summary>
    public static bool Switch
    {
        get
        {
            return PlayerPrefs.GetInt("AudioSwitch", 1) == 1;
        }
        set
        {
            if (value)
                AudioListener.volume = 1;
            else
                AudioListener.volume = 0;
            // The listener volume is cast to int, which gives 1 or 0 here because only those two
            // values are assigned just above.
            PlayerPrefs.SetInt("AudioSwitch", (int)AudioListener.volume);
        }
    }
    /// <summary>
    /// True if any effect source is playing; music sources are not checked.
    /// </summary>
    public static bool IsPlaying
    {
        get
        {
            foreach (AudioSource aS in List_SoundAS)
            {
                if (aS.isPlaying)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Matches by clip reference, so any effect source playing AudioCp[id] counts, including one
    /// started through the AudioClip overload with that same clip.
    /// </summary>
    public static bool IsPlayingClip(int id)
    {
        foreach (AudioSource aS in List_SoundAS)
        {
            if (aS.isPlaying && aS.clip == Instance.AudioCp[id])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Re-applies the saved global mute, because AudioListener.volume itself is not stored, then
    /// starts clip 3 as looping music.
    /// </summary>
    void Awake()
    {
        Instance = this;
        if (Switch)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
        PlayMusic(3);
    }

    public static void PlayMusic(int id)
    {
        foreach (AudioSource aS in List_MusicAS)
        {
            if (!aS.isPlaying)
            {
                aS.clip = Instance.AudioCp[id];
                aS.volume = MusicVolume(id);
                aS.loop = true;
                aS.Play();
                return;
            }
        }
        // Every pooled source is busy, so a new component is added and set up through the last
        // list index; playOnAwake is turned off so it plays only on this explicit call.
        List_MusicAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_MusicAS[List_MusicAS.Count - 1].playOnAwake = false;
        List_MusicAS[List_MusicAS.Count - 1].clip = Instance.AudioCp[id];
        List_MusicAS[List_MusicAS.Count - 1].volume = MusicVolume(id);
        List_MusicAS[List_MusicAS.Count - 1].loop = true;
        List_MusicAS[List_MusicAS.Count - 1].Play();
    }
    public static void PlaySound(int id, bool loop = false)
    {
        foreach (AudioSource aS in List_SoundAS)
        {
            if (!aS.isPlaying)
            {
                aS.clip = Instance.AudioCp[id];
                aS.volume = SoundVolume(id);
                aS.loop = loop;
                aS.Play();
                return;
            }
        }
        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = Instance.AudioCp[id];
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundVolume(id);
        List_SoundAS[List_SoundAS.Count - 1].loop = loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }
    /// <summary>
    /// The enum's integer value is used directly as the AudioCp index.
    /// </summary>
    public static void PlaySound(e_PlaySoundType type, bool loop = false)
    {
        PlaySound((int)type, loop);
    }
    /// <summary>
    /// Plays any clip, not just one from AudioCp; the given volume is used only while effects are
    /// switched on, otherwise 0.
    /// </summary>
    public static void PlaySound(AudioClip _ac, float _volume = 1f, bool _loop = false)
    {
        foreach (AudioSource aS in List_SoundAS)
        {
            if (!aS.isPlaying)
            {
                aS.clip = _ac;
                aS.volume = SoundSwitch ? _volume : 0;
                aS.loop = _loop;
                aS.Play();
                return;
            }
        }
        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = _ac;
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundSwitch ? _volume : 0;
        List_SoundAS[List_SoundAS.Count - 1].loop = _loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }
    /// <summary>
    /// Stops every effect source playing that clip, not only the first; music sources are not
    /// searched.
    /// </summary>
    public static void Stop(int id)
    {
        foreach (AudioSource aS in List_SoundAS)
        {
            if (aS.isPlaying && aS.clip == Instance.AudioCp[id])
            {
                aS.Stop();
            }
        }
    }
    /// <summary>
    /// Returns 0 when music is off; otherwise 1 for every id, the case for 3 included.
    /// </summary>
    private static float MusicVolume(int id)
    {
        if (!MusicSwitch)
            return 0;
        switch (id)
        {
            case 3:
                return 1;
        }
        return 1;
    }
    /// <summary>
    /// Returns 0 when effects are off; otherwise 1 for every id.
    /// </summary>
    private static float SoundVolume(int id)
    {
        if (!SoundSwitch)
            return 0;
        switch (id)
        {
            case 0:
                return 1;
        }
        return 1;
    }
}
