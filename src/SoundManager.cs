using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum SoundMangerAudiomixers
    {
        Master,
        UI,
        Music,
        Effects
    }

    public static SoundManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Play2DSound(AudioClip _clip, SoundMangerAudiomixers _mixer = SoundMangerAudiomixers.Effects)
    {
        throw new NotImplementedException();
    }
}
