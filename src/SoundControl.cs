/*
 * Plays one-shot and looping background audio loaded from the Sounds resource folder. Every
 * one-shot gets its own AudioSource component added to this GameObject and tracked in
 * audioSources, and Update removes and destroys those that have stopped playing. The background
 * track has a separate source, BG, that loops until StopBG destroys it. All play methods return
 * early when GameData.SoundOpen is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using RENVAZO;

public class SoundControl : MonoBehaviour
{
    private static SoundControl _instance;
    public static SoundControl Instance
    {
        get
        {
            if (_instance == null)
            {
                // Lazily resolved by finding a GameObject named "Scripts"; that object must exist
                // and carry this component.
                _instance = GameObject.Find("Scripts").GetComponent<SoundControl>();
            }
            return _instance;
        }
    }
    AudioSource BG;
    List<AudioSource> audioSources = new List<AudioSource>();
    public void PlaySound(string s, float _pitch = 1)
    {
        if (GameData.SoundOpen == 1)
            return;
        // LoadRes is synchronous, so the source is created and started within this call, or not at
        // all if the clip is missing.
        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (args) =>
        {
            AudioClip clip = args[0] as AudioClip;
            var audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSources.Add(audioSource);
            audioSource.clip = clip;
            audioSource.volume = 0.5f;
            audioSource.pitch = _pitch;
            audioSource.Play();
        });
    }

    public void PlaySoundUI(string s, float _pitch = 1)
    {
        if (GameData.SoundOpen == 1)
            return;
        // Also stays silent while the main panel's mainCG alpha is exactly 0.
        if (((MainPanel)UIManager.Instance.GetPanel(PanelType.MainPanel)).mainCG.alpha == 0)
            return;
        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (args) =>
        {
            AudioClip clip = args[0] as AudioClip;
            var audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSources.Add(audioSource);
            audioSource.clip = clip;
            audioSource.volume = 0.5f;
            audioSource.pitch = _pitch;
            audioSource.Play();
        });
    }

    public void StopSound(string s)
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            // Matches on the clip's name, so s must equal the clip name. Stopped sources then
            // report isPlaying false and are cleaned up by the next Update.
            if(audioSources[i].clip.name.Equals(s))
            {
                audioSources[i].Stop();
            }
        }
    }

    public void PlaySoundBG(string s, float _pitch = 1)
    {
        
        if (GameData.SoundOpen == 1)
            return;
        // Only one background source is kept: the old one is destroyed before the new one is
        // added.
        if (BG != null)
            StopBG();
        

        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (args) =>
        {
            AudioClip clip = args[0] as AudioClip;
            BG = this.gameObject.AddComponent<AudioSource>();
            BG.loop = true;
            BG.clip = clip;
            BG.pitch = _pitch;
            BG.Play();
        });
    }
    /// <summary>
    /// Scratch reference used only inside Update's loop.
    /// </summary>
    AudioSource needToDestroy;

    /// <summary>
    /// The default pitch of 0 applies when no argument is given.
    /// </summary>
    public void SetBGPitch(float _pitch = 0)
    {
        if (BG == null)
            return;
        BG.pitch = _pitch;
    }

    public void StopBG()
    {
        // Destroys the component but leaves BG pointing at it.
        Destroy(BG);
    }
    void Update()
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            // Sources whose isPlaying is false, whether finished or stopped by StopSound, are
            // removed from the list and their components destroyed.
            needToDestroy = audioSources[i];
            if (!needToDestroy.isPlaying)
            {
                audioSources.Remove(needToDestroy);
                Destroy(needToDestroy);
            }
        }
    }
}
