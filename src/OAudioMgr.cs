/*
 * Plays music and sound effects through two AudioSources that Awake adds to the manager's own
 * GameObject, so Awake must run before any play call. PlayBGM and the looping PlaySFX overload
 * replace their source's clip. The one-shot overloads layer clips on the effects source without
 * changing its clip. SetVolume finds a source by its assigned clip, and each mute flag stays set
 * across later plays.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects through two audio sources; a disabled one is muted.
/// </summary>
public class OAudioMgr : Singleton<OAudioMgr>
{
    /// <summary>
    /// Both fields stay null until Awake adds the sources.
    /// </summary>
    private AudioSource m_bgmSource;
    private AudioSource m_sfxSource;

    private void Awake()
    {
        m_bgmSource = gameObject.AddComponent<AudioSource>();
        m_sfxSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBGM(AudioClip clip, bool loop)
    {
        m_bgmSource.clip = clip;
        m_bgmSource.loop = loop;
        m_bgmSource.Play();
    }

    public void PlaySFX(AudioClip clip)
    {
        // PlayOneShot leaves the source's clip unchanged, so SetVolume cannot find a clip played
        // this way.
        m_sfxSource.PlayOneShot(clip);
    }

    public void PlaySFX(AudioClip clip, float volume)
    {
        m_sfxSource.PlayOneShot(clip, volume);
    }

    public void PlaySFX(AudioClip clip, bool loop)
    {
        m_sfxSource.clip = clip;
        m_sfxSource.loop = loop;
        m_sfxSource.Play();
    }

    public void SetVolume(AudioClip clip, float volume)
    {
        // A clip assigned to both sources changes the volume of both.
        foreach (AudioSource source in new AudioSource[] { m_bgmSource, m_sfxSource })
        {
            if (source.clip == clip)
            {
                source.volume = volume;
            }
        }
    }

    public void SetEnabledBGM(bool enabled)
    {
        // Muting rather than stopping keeps the track playing silently, so enabling it again makes
        // it audible from where it has reached.
        m_bgmSource.mute = !enabled;
    }

    public void SetEnabledSFX(bool enabled)
    {
        m_sfxSource.mute = !enabled;
    }
}
