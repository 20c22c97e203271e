using UnityEngine;

/// <summary>
/// Background music: one looped clip at a time, loaded from Resources "Audio/" by name.
/// </summary>
public class AudioBackgroundMgr : SingletonMono<AudioBackgroundMgr>
{
    private AudioSource m_AudioSource;

    private void Awake()
    {
        m_AudioSource = gameObject.AddComponent<AudioSource>();
        m_AudioSource.loop = true;
    }

    public void Play(string audioName)
    {
        m_AudioSource.clip = Resources.Load<AudioClip>("Audio/" + audioName);
        m_AudioSource.Play();
    }

    public void StopPlayAudio()
    {
        m_AudioSource.Stop();
    }

    public void ResumePlayAudio()
    {
        m_AudioSource.Play();
    }
}
