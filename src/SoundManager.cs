/*
 * Plays 2D clips through one AudioSource per mixer value. Each source is kept as a child object
 * named after that value and is reached through the static Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum SoundMangerAudiomixers
    {
        UI,
        Effects
    }

    public static SoundManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Clears Instance only if a later manager has not already replaced it.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Play2DSound(AudioClip _clip, SoundMangerAudiomixers _mixer = SoundMangerAudiomixers.Effects)
    {
        // A child named after the enum value, for example "Effects", is reused. If none exists,
        // one is created here, so later calls find it. A new clip replaces whatever that source
        // was playing.
        Transform mixer = transform.Find(_mixer.ToString());
        AudioSource source;
        if (mixer == null)
        {
            source = new GameObject(_mixer.ToString()).AddComponent<AudioSource>();
            source.transform.SetParent(transform, false);
        }
        else
        {
            source = mixer.GetComponent<AudioSource>();
        }
        source.clip = _clip;
        source.Play();
    }
}
