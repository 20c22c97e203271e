using UnityEngine;

/// <summary>
/// One-shot sound effects, loaded from Resources "Audio/" by name.
/// </summary>
public class AudioEffectMgr : SingletonMono<AudioEffectMgr>
{
    private AudioSource m_AudioSource;

    private void Awake()
    {
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    public void Play(string audioName)
    {
        m_AudioSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + audioName));
    }
}
