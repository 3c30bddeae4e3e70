using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One source for sound effects, one looping source for the music. The clips are blank
/// placeholders named after the sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    private AudioSource sfxSource;
    private AudioSource musicSource;
    private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        Instance = this;
        sfxSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void playSfx(string name)
    {
        sfxSource.PlayOneShot(GetClip(name));
    }

    public void playMusic(string name, float volume = 1f)
    {
        musicSource.clip = GetClip(name);
        musicSource.volume = volume;
        musicSource.Play();
    }

    private AudioClip GetClip(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = clips[name] = AudioClip.Create(name, 1, 1, 44100, false);
        }

        return clip;
    }
}
